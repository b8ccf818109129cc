/*
 * Shows one skill as a 32-pixel icon with a level label beside it and a tooltip on the icon. The
 * Presenter fills these through the write-only properties and is called on Load. A left click on
 * the icon raises the level; any other button lowers it.
 */
using System.ComponentModel;
using SiedlerSim.Common;

namespace SiedlerSim.Controls
{
    public class SkillControl : UserControl, ISkillView, IView<SkillPresenter>
    {
        /// <summary>
        /// Must be assigned before Load, since both Initialize and SetLevel call it.
        /// </summary>
        public SkillPresenter Presenter { private get; set; }


        public SkillControl()
        {
            InitializeComponent();
        }


        public Image Icon
        { set { icon.Image = value; } }


        public string Level
        { set { lblLevel.Text = value; } }


        /// <summary>
        /// Builds a new Font from the current one with only the style changed, so true keeps the
        /// family and size but makes the text bold.
        /// </summary>
        public bool HasBoldLevelText
        { set { lblLevel.Font = new Font(lblLevel.Font, ((value) ? FontStyle.Bold : FontStyle.Regular)); } }


        public string ToolTipTitle
        { set { toolTip.ToolTipTitle = value; } }


        /// <summary>
        /// The tooltip is attached to the icon only, not to the level label.
        /// </summary>
        public string ToolTipText
        { set { toolTip.SetToolTip(icon, value); } }


        public bool IsEnabled
        {
            set
            {
                icon.Enabled = value;
                lblLevel.Enabled = value;
            }
        }


        #region Eventhandler


        private void Initialize(object sender, EventArgs e)
        { Presenter.Initialize(); }


        private void SetLevel(object sender, EventArgs e)
        {
            // Both Click and DoubleClick of the icon come here, so the cast relies on each of them
            // supplying MouseEventArgs.
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            { Presenter.IncreaseLevel(); }
            else
            { Presenter.DecreaseLevel(); }
        }


        #endregion Eventhandler


        #region Designer


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose(); }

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
            
            icon = new Icon();
            lblLevel = new System.Windows.Forms.Label();
            toolTip = new System.Windows.Forms.ToolTip(components);

            ((System.ComponentModel.ISupportInitialize)icon).BeginInit();
            SuspendLayout();


            // icon
            icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            icon.Location    = new System.Drawing.Point(0, 0);
            icon.Name        = "icon";
            icon.Size        = new System.Drawing.Size(32, 32);
            icon.TabIndex    = 0;
            icon.TabStop     = false;
            icon.Click       += SetLevel;
            icon.DoubleClick += SetLevel;

            // lblLevel
            lblLevel.Location = new System.Drawing.Point(34, 10);
            lblLevel.Name     = "lblLevel";
            lblLevel.Size     = new System.Drawing.Size(30, 13);
            lblLevel.TabIndex = 1;

            toolTip.AutoPopDelay = 20000;
            toolTip.InitialDelay = 100;
            toolTip.ReshowDelay  = 100;
            toolTip.ShowAlways   = true;


            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;

            Controls.Add(lblLevel);
            Controls.Add(icon);
            DoubleBuffered = true;

            Name = "SkillControl";
            Size = new System.Drawing.Size(70, 32);
            Load += Initialize;
            ((System.ComponentModel.ISupportInitialize)icon).EndInit();
            ResumeLayout(false);
        }


        #endregion


        #endregion Designer


        #region Steuerelemente

        private Icon icon;
        private System.Windows.Forms.Label lblLevel;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;


        #endregion Steuerelemente
    }
}
