/*
 * Shows one unit as a framed icon and a name label, plus either a number box capped at 900 or a
 * checkbox, as IsNumericSelection chooses. Changes are forwarded to the Presenter, which reads
 * them back through UnitCount and IsChecked.
 */
using SiedlerSim.Common;

namespace SiedlerSim.Controls
{
    public partial class UnitControl : UserControl, IUnitView, IView<UnitPresenter>
    {
        public UnitPresenter Presenter { private get; set; }
        /// <summary>
        /// DrawControl paints this on every Paint, so it must be set before the control is shown.
        /// </summary>
        public Image Icon { private get; set; }


        public UnitControl()
        {
            InitializeComponent();
        }


        public string UnitName
        {
            set
            {
                lblUnit.Text = value;
                toolTip.ToolTipTitle = value;
            }
        }


        public string ToolTip
        { set { toolTip.SetToolTip(lblIcon, value); } }


        public bool IsVisible
        { set { Visible = value; } }


        public bool IsNumericSelection
        {
            get { return nudUnit.Visible; }
            set
            {
                nudUnit.Visible = value;
                chkUnit.Visible = !value;
            }
        }


        public decimal UnitCount
        {
            get { return nudUnit.Value; }
            // Clamps the value to 0..Maximum, so 1000 becomes 900 and -5 becomes 0. A changed
            // value raises ValueChanged and so calls ChangeValue.
            set { nudUnit.Value = Math.Max(0, Math.Min(nudUnit.Maximum, value)); }
        }


        public bool IsChecked
        {
            get { return chkUnit.Checked; }
            set { chkUnit.Checked = value; }
        }


        #region Eventhandler


        private void Initialize(object sender, EventArgs e)
        { Presenter.Initialize(); }


        private void DrawControl(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(SystemColors.WindowFrame, 1f))
            {
                e.Graphics.DrawImageUnscaled(Icon, 1, 1);
                // The frame is drawn after the image so it stays on top. Width 31 from the origin
                // covers pixels 0 to 31, the area under the transparent icon label.
                e.Graphics.DrawRectangle(pen, 0, 0, 31, 31);
            }
        }


        private void SetUnitNumber(object sender, EventArgs e)
        {
            // Only the icon label's DoubleClick arrives here. The right button minimizes the
            // count; any other button maximizes it.
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            { Presenter.MinimizeUnitNumber(); }
            else
            { Presenter.MaximizeUnitNumber(); }
        }


        private void ChangeValue(object sender, EventArgs e)
        { Presenter.ChangeValue(); }


        private void ChangeSelection(object sender, EventArgs e)
        {
            // Checkbox changes are ignored while the number box is shown.
            if (chkUnit.Visible)
            { Presenter.ChangeSelection(); }
        }


        #endregion Eventhandler
    }
}
