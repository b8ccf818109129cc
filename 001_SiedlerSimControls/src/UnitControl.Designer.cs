using System.ComponentModel;

namespace SiedlerSim.Controls
{
    partial class UnitControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblUnit = new System.Windows.Forms.Label();
            chkUnit = new System.Windows.Forms.CheckBox();
            toolTip = new System.Windows.Forms.ToolTip(components);
            lblIcon = new System.Windows.Forms.Label();
            nudUnit = new ExtendedNumericUpDown();
            ((System.ComponentModel.ISupportInitialize)nudUnit).BeginInit();
            SuspendLayout();
            // 
            // lblUnit
            // 
            lblUnit.Location = new System.Drawing.Point(34, 8);
            lblUnit.Name = "lblUnit";
            lblUnit.Size = new System.Drawing.Size(124, 13);
            lblUnit.TabIndex = 2;
            // 
            // chkUnit
            // 
            chkUnit.AutoSize = true;
            chkUnit.Location = new System.Drawing.Point(190, 6);
            chkUnit.Name = "chkUnit";
            chkUnit.Size = new System.Drawing.Size(15, 14);
            chkUnit.TabIndex = 3;
            chkUnit.UseVisualStyleBackColor = true;
            chkUnit.Visible = false;
            chkUnit.CheckedChanged += ChangeSelection;
            // 
            // toolTip
            // 
            toolTip.AutoPopDelay = 20000;
            toolTip.InitialDelay = 100;
            toolTip.ReshowDelay = 100;
            toolTip.ShowAlways = true;
            // 
            // lblIcon
            // 
            lblIcon.BackColor = System.Drawing.Color.Transparent;
            lblIcon.ForeColor = System.Drawing.SystemColors.ControlText;
            lblIcon.Location = new System.Drawing.Point(0, 0);
            lblIcon.Name = "lblIcon";
            lblIcon.Size = new System.Drawing.Size(32, 32);
            lblIcon.TabIndex = 5;
            lblIcon.DoubleClick += SetUnitNumber;
            // 
            // nudUnit
            // 
            nudUnit.Location = new System.Drawing.Point(164, 6);
            nudUnit.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            nudUnit.Name = "nudUnit";
            nudUnit.Size = new System.Drawing.Size(40, 20);
            nudUnit.TabIndex = 4;
            nudUnit.ValueChanged += ChangeValue;
            // 
            // UnitControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(lblIcon);
            Controls.Add(chkUnit);
            Controls.Add(nudUnit);
            Controls.Add(lblUnit);
            DoubleBuffered = true;
            Name = "UnitControl";
            Size = new System.Drawing.Size(208, 34);
            Load += Initialize;
            Paint += DrawControl;
            ((System.ComponentModel.ISupportInitialize)nudUnit).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion


        #region Steuerelemente

        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.CheckBox chkUnit;
        private ExtendedNumericUpDown nudUnit;

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblIcon;
     
        #endregion Steuerelemente
    }
}
