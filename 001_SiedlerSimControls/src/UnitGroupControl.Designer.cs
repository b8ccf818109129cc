namespace SiedlerSim.Controls
{
    partial class UnitGroupControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.boxUnits = new System.Windows.Forms.GroupBox();
            this.cbxCustomGenerals = new System.Windows.Forms.ComboBox();
            this.iconCustomGeneral = new Icon();
            this.cbxAdventure = new System.Windows.Forms.ComboBox();
            this.toolTipCustomGeneral = new System.Windows.Forms.ToolTip(this.components);
            this.boxUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconCustomGeneral)).BeginInit();
            this.SuspendLayout();
            // 
            // boxUnits
            // 
            this.boxUnits.Controls.Add(this.cbxCustomGenerals);
            this.boxUnits.Controls.Add(this.iconCustomGeneral);
            this.boxUnits.Controls.Add(this.cbxAdventure);
            this.boxUnits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.boxUnits.Location = new System.Drawing.Point(0, 0);
            this.boxUnits.Name = "boxUnits";
            this.boxUnits.Size = new System.Drawing.Size(235, 87);
            this.boxUnits.TabIndex = 3;
            this.boxUnits.TabStop = false;
            this.boxUnits.DoubleClick += new System.EventHandler(this.ResetUnitCounts);
            // 
            // cbxCustomGenerals
            // 
            this.cbxCustomGenerals.DisplayMember = "Name";
            this.cbxCustomGenerals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCustomGenerals.FormattingEnabled = true;
            this.cbxCustomGenerals.Location = new System.Drawing.Point(52, 32);
            this.cbxCustomGenerals.Name = "cbxCustomGenerals";
            this.cbxCustomGenerals.Size = new System.Drawing.Size(168, 21);
            this.cbxCustomGenerals.TabIndex = 2;
            this.cbxCustomGenerals.SelectedIndexChanged += new System.EventHandler(this.SwitchCustomGeneral);
            // 
            // iconCustomGeneral
            // 
            this.iconCustomGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iconCustomGeneral.Location = new System.Drawing.Point(16, 26);
            this.iconCustomGeneral.Name = "iconCustomGeneral";
            this.iconCustomGeneral.Size = new System.Drawing.Size(32, 32);
            this.iconCustomGeneral.TabIndex = 1;
            this.iconCustomGeneral.TabStop = false;
            // 
            // cbxAdventure
            // 
            this.cbxAdventure.DisplayMember = "DisplayName";
            this.cbxAdventure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAdventure.FormattingEnabled = true;
            this.cbxAdventure.Location = new System.Drawing.Point(16, 32);
            this.cbxAdventure.Name = "cbxAdventure";
            this.cbxAdventure.Size = new System.Drawing.Size(204, 21);
            this.cbxAdventure.TabIndex = 0;
            this.cbxAdventure.SelectedIndexChanged += new System.EventHandler(this.SwitchAdventure);
            // 
            // toolTipCustomGeneral
            // 
            this.toolTipCustomGeneral.AutoPopDelay = 20000;
            this.toolTipCustomGeneral.InitialDelay = 100;
            this.toolTipCustomGeneral.ReshowDelay = 100;
            this.toolTipCustomGeneral.ShowAlways = true;
            // 
            // UnitGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.boxUnits);
            this.DoubleBuffered = true;
            this.Name = "UnitGroupControl";
            this.Size = new System.Drawing.Size(235, 87);
            this.Load += new System.EventHandler(this.Initialize);
            this.boxUnits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconCustomGeneral)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox boxUnits;
        private System.Windows.Forms.ComboBox cbxAdventure;
        private Icon iconCustomGeneral;
        private System.Windows.Forms.ComboBox cbxCustomGenerals;
        private System.Windows.Forms.ToolTip toolTipCustomGeneral;
    }
}
