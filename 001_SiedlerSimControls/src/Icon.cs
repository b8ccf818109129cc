/*
 * A PictureBox that is set to 32 by 32 pixels with a single-line border after its designer setup.
 */
namespace SiedlerSim.Controls
{
    public partial class Icon : PictureBox
    {
        public Icon()
        {
            InitializeComponent();
            InitializeControl();
        }

        private void InitializeControl()
        {
            Width = 32;
            Height = 32;
            BorderStyle = BorderStyle.FixedSingle;
        }
    }
}
