/*
 * Windows Forms control that shows a unit group inside a group box and forwards user actions to a
 * UnitGroupPresenter. The presenter drives it through IUnitGroupView: it fills the adventure and
 * custom-general combo boxes, sets the icon and tooltip, and adds unit controls and page buttons
 * between BeginAddControls and EndAddControls. Each added control is tracked in one list, so
 * RemoveAddedControls takes out exactly those and leaves the designer-built combos and icon. The
 * Load event, combo selection changes, a right double-click near the top edge and page-button
 * clicks each call the presenter, so Presenter must be set before any of them fire.
 */
using SiedlerSim.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SiedlerSim.Controls
{
    public interface IUnitGroupView : IView<UnitGroupPresenter>
    {
        string Title
        {
            set;
        }

        bool IsAdventureSelectable
        {
            set;
        }

        ICollection<Adventure> Adventures
        {
            set;
        }

        Adventure SelectedAdventure
        {
            get;
            set;
        }

        bool IsCustomGeneralSelectable
        {
            set;
        }

        CustomGeneralCollection CustomGenerals
        {
            set;
        }

        CustomGeneral SelectedCustomGeneral
        {
            get;
            set;
        }

        Image GeneralIcon
        {
            set;
        }

        string ToolTipTitle
        {
            set;
        }

        string ToolTipText
        {
            set;
        }

        void BeginAddControls();

        void EndAddControls();

        void AddUnitControl(IUnitView unitView, int top, bool isVisible);

        void AddPageButton(int left, int pageIndex);

        void RemoveAddedControls();
    }

    public partial class UnitGroupControl : UserControl, IUnitGroupView
    {
        /// <summary>
        /// Tracks only controls added at run time by AddUnitControl and AddPageButton; the
        /// designer-created children of boxUnits are never in it.
        /// </summary>
        private readonly List<Control> addedControls = [];

        /// <summary>
        /// The setter is public and the getter private, so only the event handlers below read the
        /// presenter.
        /// </summary>
        public UnitGroupPresenter Presenter
        {
            private get;
            set;
        }

        public string Title
        {
            set
            {
                this.boxUnits.Text = value;
            }
        }

        public bool IsAdventureSelectable
        {
            set
            {
                this.cbxAdventure.Visible = value;
            }
        }

        public ICollection<Adventure> Adventures
        {
            set
            {
                // Assigning a DataSource can raise SelectedIndexChanged, which reaches
                // Presenter.SwitchAdventure, so the presenter must already be set.
                this.cbxAdventure.DataSource = value;
            }
        }

        public Adventure SelectedAdventure
        {
            get
            {
                // Yields null when nothing is selected, because casting a null SelectedItem gives
                // null.
                return (Adventure)this.cbxAdventure.SelectedItem;
            }
            set
            {
                this.cbxAdventure.SelectedItem = value;
            }
        }

        public bool IsCustomGeneralSelectable
        {
            set
            {
                this.cbxCustomGenerals.Visible = value;
                this.iconCustomGeneral.Visible = value;
            }
        }

        public CustomGeneralCollection CustomGenerals
        {
            set
            {
                this.cbxCustomGenerals.DataSource = value;
                this.cbxCustomGenerals.KeepSelectionOnListChanges(value);
            }
        }

        public CustomGeneral SelectedCustomGeneral
        {
            get
            {
                return (CustomGeneral)this.cbxCustomGenerals.SelectedItem;
            }
            set
            {
                this.cbxCustomGenerals.SelectedItem = value;
            }
        }

        public Image GeneralIcon
        {
            set
            {
                this.iconCustomGeneral.Image = value;
            }
        }

        public string ToolTipTitle
        {
            set
            {
                this.toolTipCustomGeneral.ToolTipTitle = value;
            }
        }

        public string ToolTipText
        {
            set
            {
                // The text is attached to the general icon only, so it appears when the pointer
                // hovers over that icon.
                this.toolTipCustomGeneral.SetToolTip(this.iconCustomGeneral, value);
            }
        }

        public UnitGroupControl()
        {
            this.InitializeComponent();
        }

        public void BeginAddControls()
        {
            // Must be paired with EndAddControls, which resumes layout so a whole batch of added
            // controls is laid out once.
            this.SuspendLayout();
        }

        public void EndAddControls()
        {
            this.ResumeLayout();
        }

        public void AddUnitControl(IUnitView unitView, int top, bool isVisible)
        {
            ArgumentNullException.ThrowIfNull(unitView, nameof(unitView));

            // The cast requires the view to be a Control; any other implementation throws
            // InvalidCastException here.
            var control = (Control)unitView;
            // X is fixed at 16, the same left edge as the adventure combo and the general icon;
            // callers supply only the vertical position.
            control.Location = new Point(16, top);
            control.Visible = isVisible;

            this.boxUnits.Controls.Add(control);
            this.addedControls.Add(control);
        }

        public void AddPageButton(int left, int pageIndex)
        {
            // Tag holds the zero-based page index, while the caption is one-based; for example,
            // index 0 shows "1".
            var button = new Button()
            {
                Location = new Point(left, 575),
                Width = 20,
                Tag = pageIndex,
                Text = (pageIndex + 1).ToString()
            };

            button.Click += SwitchPage;

            this.boxUnits.Controls.Add(button);
            this.addedControls.Add(button);
        }

        public void RemoveAddedControls()
        {
            // Walks the tracked list rather than boxUnits.Controls, so only run-time additions are
            // removed; the list is then cleared for the next batch.
            for (var i = 0; i < this.addedControls.Count; i++)
            {
                this.boxUnits.Controls.Remove(this.addedControls[i]);
            }

            this.addedControls.Clear();
        }

        private void Initialize(object sender, EventArgs e)
        {
            this.Presenter.Initialize();
        }

        private void ResetUnitCounts(object sender, EventArgs e)
        {
            // The cast relies on WinForms passing MouseEventArgs to DoubleClick for mouse
            // double-clicks.
            var args = (MouseEventArgs)e;
            // Only a right-button double-click within the top 16 pixels of the group box, where
            // its title is drawn, resets the counts; for example, Y = 10 resets and Y = 20 does
            // nothing.
            if (args.Button == MouseButtons.Right && args.Y < 16)
            {
                this.Presenter.ResetUnitCounts();
            }
        }

        private void SwitchAdventure(object sender, EventArgs e)
        {
            this.Presenter.SwitchAdventure();
        }

        private void SwitchCustomGeneral(object sender, EventArgs e)
        {
            this.Presenter.SwitchCustomGeneral();
        }

        private void SwitchPage(object sender, EventArgs e)
        {
            var button = (Button)sender;
            // Only buttons made by AddPageButton use this handler, and their Tag is always an int
            // page index.
            if (button.Tag is int pageIndex)
            {
                this.Presenter.SwitchPage(pageIndex);
            }
        }
    }
}
