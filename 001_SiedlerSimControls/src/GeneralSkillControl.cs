/*
 * Shows and edits custom generals: a drop-down of generals, a name box, a general-type icon with a
 * tooltip, a skill-sum label, create and delete buttons, and skill controls added at run time.
 * Every user action goes straight to the Presenter, which pushes state back through the write-only
 * properties. Load calls Presenter.Initialize, so the Presenter must be assigned before the
 * control loads.
 */
using System.ComponentModel;
using SiedlerSim.Common;

namespace SiedlerSim.Controls
{
    public class GeneralSkillControl : UserControl, IGeneralSkillView, IView<GeneralSkillPresenter>
    {
        /// <summary>
        /// Only the event handlers read this, so it must be set before Load or any user input.
        /// </summary>
        public GeneralSkillPresenter Presenter { private get; set; }


        public GeneralSkillControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Rebinding the DataSource changes the selection, which can raise SelectedIndexChanged and
        /// reach SwitchCustomGeneral before this setter returns.
        /// </summary>
        public CustomGeneralCollection CustomGenerals
        { set { cbxCustomGenerals.DataSource = value; cbxCustomGenerals.KeepSelectionOnListChanges(value); } }


        public CustomGeneral? SelectedCustomGeneral
        {
            // Returns null when nothing is selected, for example when the bound list is empty.
            get { return (CustomGeneral?)cbxCustomGenerals.SelectedItem; }
            set { cbxCustomGenerals.SelectedItem = value; }
        }


        public string CustomGeneralName
        {
            get { return tbxName.Text; }
            // Assigning different text raises TextChanged, which calls RenameCustomGeneral.
            set { tbxName.Text = value; }
        }


        public string CustomGeneralSkillSum
        { set { lblSkillSum.Text = value; } }


        public Image GeneralIcon
        { set { iconGeneral.Image = value; } }


        public string GeneralName
        {
            set
            {
                lblGeneral.Text = value;
                toolTipGeneral.ToolTipTitle = value;
            }
        }


        public string GeneralToolTipText
        { set { toolTipGeneral.SetToolTip(iconGeneral, value); } }


        public bool IsSkillingEnabled
        {
            set
            {
                // The create button is left out of this list, so it stays enabled either way.
                cbxCustomGenerals.Enabled = value;
                tbxName.Enabled = value;
                iconGeneral.Enabled = value;
                lblName.Enabled = value;
                lblSkillSum.Enabled = value;
                cmbDelete.Enabled = value;
            }
        }


        /// <summary>
        /// Call this before a series of AddSkillControl calls and always pair it with
        /// EndAddControls; otherwise layout stays suspended.
        /// </summary>
        public void BeginAddControls()
        { SuspendLayout(); }


        public void EndAddControls()
        {
            ResumeLayout();
        }


        public void AddSkillControl(ISkillView skillView, int left, int top)
        {
            ArgumentNullException.ThrowIfNull(skillView, nameof(skillView));
            // The view must be a Control, such as SkillControl, or this cast throws
            // InvalidCastException; left and top are in this control's client coordinates.
            Control control = (Control)skillView;

            control.Location = new Point(left, top);
            Controls.Add(control);
        }


        #region Eventhandler


        private void Initialize(object sender, EventArgs e)
        { Presenter.Initialize(); }


        private void SwitchCustomGeneral(object sender, EventArgs e)
        { Presenter.SwitchCustomGeneral(); }


        private void RenameCustomGeneral(object sender, EventArgs e)
        { Presenter.RenameCustomGeneral(); }


        private void CreateCustomGeneral(object sender, EventArgs e)
        { Presenter.CreateCustomGeneral(); }


        private void DeleteCustomGeneral(object sender, EventArgs e)
        { Presenter.DeleteCustomGeneral(); }


        private void SwitchGeneralType(object sender, EventArgs e)
        {
            // This handler receives both Click and DoubleClick of the icon and assumes
            // MouseEventArgs for each. The left button steps the type up; any other button steps
            // it down.
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            { Presenter.SwitchGeneralTypeUp(); }
            else
            { Presenter.SwitchGeneralTypeDown(); }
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
            
            cmbCreate = new System.Windows.Forms.Button();
            cmbDelete = new System.Windows.Forms.Button();
            cbxCustomGenerals = new System.Windows.Forms.ComboBox();
            lblCustomGenerals = new System.Windows.Forms.Label();
            lblUnitType = new System.Windows.Forms.Label();
            lblSkills = new System.Windows.Forms.Label();
            lblGeneral = new System.Windows.Forms.Label();
            lblName = new System.Windows.Forms.Label();
            tbxName = new System.Windows.Forms.TextBox();
            lblSkillSum = new System.Windows.Forms.Label();
            toolTipGeneral = new System.Windows.Forms.ToolTip(components);
            iconGeneral = new Icon();

            ((System.ComponentModel.ISupportInitialize)iconGeneral).BeginInit();
            SuspendLayout();


            cmbCreate.Location = new System.Drawing.Point(272, 352);
            cmbCreate.Name     = "cmbCreate";
            cmbCreate.Size     = new System.Drawing.Size(88, 26);
            cmbCreate.TabIndex = 15;
            cmbCreate.Text     = "Neu";
            cmbCreate.UseVisualStyleBackColor = true;
            cmbCreate.Click += CreateCustomGeneral;

            cmbDelete.Location = new System.Drawing.Point(368, 352);
            cmbDelete.Name     = "cmbDelete";
            cmbDelete.Size     = new System.Drawing.Size(88, 26);
            cmbDelete.TabIndex = 14;
            cmbDelete.Text     = "Löschen";
            cmbDelete.UseVisualStyleBackColor = true;
            cmbDelete.Click += DeleteCustomGeneral;

            cbxCustomGenerals.DisplayMember = "Name";
            cbxCustomGenerals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxCustomGenerals.FormattingEnabled = true;
            cbxCustomGenerals.Location = new System.Drawing.Point(76, 8);
            cbxCustomGenerals.Name     = "cbxCustomGenerals";
            cbxCustomGenerals.Size     = new System.Drawing.Size(200, 21);
            cbxCustomGenerals.TabIndex = 13;
            cbxCustomGenerals.SelectedIndexChanged += SwitchCustomGeneral;

            lblCustomGenerals.AutoSize = true;
            lblCustomGenerals.Location = new System.Drawing.Point(10, 12);
            lblCustomGenerals.Name     = "lblCustomGenerals";
            lblCustomGenerals.Size     = new System.Drawing.Size(44, 13);
            lblCustomGenerals.TabIndex = 17;
            lblCustomGenerals.Text     = "General";

            lblUnitType.AutoSize = true;
            lblUnitType.Location = new System.Drawing.Point(10, 78);
            lblUnitType.Name     = "lblUnitType";
            lblUnitType.Size     = new System.Drawing.Size(25, 13);
            lblUnitType.TabIndex = 18;
            lblUnitType.Text     = "Typ";

            lblSkills.AutoSize = true;
            lblSkills.Location = new System.Drawing.Point(10, 112);
            lblSkills.Name     = "lblSkills";
            lblSkills.Size     = new System.Drawing.Size(43, 13);
            lblSkills.TabIndex = 19;
            lblSkills.Text     = "Talente";

            lblGeneral.Location = new System.Drawing.Point(110, 78);
            lblGeneral.Name     = "lblGeneral";
            lblGeneral.Size     = new System.Drawing.Size(166, 13);
            lblGeneral.TabIndex = 21;

            lblName.AutoSize = true;
            lblName.Location = new System.Drawing.Point(10, 44);
            lblName.Name     = "lblName";
            lblName.Size     = new System.Drawing.Size(35, 13);
            lblName.TabIndex = 23;
            lblName.Text     = "Name";

            tbxName.Location = new System.Drawing.Point(76, 40);
            tbxName.Name     = "tbxName";
            tbxName.Size     = new System.Drawing.Size(200, 20);
            tbxName.TabIndex = 24;
            tbxName.TextChanged += RenameCustomGeneral;

            lblSkillSum.Location = new System.Drawing.Point(76, 112);
            lblSkillSum.Name     = "lblSkillSum";
            lblSkillSum.Size     = new System.Drawing.Size(50, 13);
            lblSkillSum.TabIndex = 25;

            toolTipGeneral.AutoPopDelay = 20000;
            toolTipGeneral.InitialDelay = 100;
            toolTipGeneral.ReshowDelay  = 100;
            toolTipGeneral.ShowAlways   = true;

            // iconGeneral
            iconGeneral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            iconGeneral.Location    = new System.Drawing.Point(76, 70);
            iconGeneral.Name        = "iconGeneral";
            iconGeneral.Size        = new System.Drawing.Size(32, 32);
            iconGeneral.TabIndex    = 22;
            iconGeneral.TabStop     = false;
            iconGeneral.Click       += SwitchGeneralType;
            iconGeneral.DoubleClick += SwitchGeneralType;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;

            Controls.Add(lblSkillSum);
            Controls.Add(tbxName);
            Controls.Add(lblName);
            Controls.Add(iconGeneral);
            Controls.Add(lblGeneral);

            Controls.Add(lblSkills);
            Controls.Add(lblUnitType);
            Controls.Add(lblCustomGenerals);
            Controls.Add(cmbCreate);
            Controls.Add(cmbDelete);
            Controls.Add(cbxCustomGenerals);
            DoubleBuffered = true;

            Name = "GeneralSkillControl";
            Size = new System.Drawing.Size(472, 404);
            Load += Initialize;
            ((System.ComponentModel.ISupportInitialize)iconGeneral).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        #endregion


        #endregion


        #region Steuerelemente

        private System.Windows.Forms.Button cmbCreate;
        private System.Windows.Forms.Button cmbDelete;
        private System.Windows.Forms.ComboBox cbxCustomGenerals;
        private System.Windows.Forms.Label lblCustomGenerals;
        private System.Windows.Forms.Label lblUnitType;
        private System.Windows.Forms.Label lblSkills;
        private System.Windows.Forms.Label lblGeneral;
        private Icon iconGeneral;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbxName;
        private System.Windows.Forms.Label lblSkillSum;

        private System.Windows.Forms.ToolTip toolTipGeneral;
        private System.ComponentModel.IContainer components;


        #endregion Steuerelemente
    }
}
