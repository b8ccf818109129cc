namespace SiedlerSim.Controls
{
    partial class ExtendedNumericUpDown
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // ExtendedNumericUpDown
            // 
            Click += ExtendedNumericUpDown_Click;
            Enter += ExtendedNumericUpDown_Enter;
            Leave += ExtendedNumericUpDown_Leave;
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
