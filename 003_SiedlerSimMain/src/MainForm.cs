/*
 * Implements the main window as a passive view. The designer wires each control event to a handler
 * here that forwards to Presenter, and the presenter drives the form back through the view methods
 * and setter properties. The child views passed to AddControls and AddBuffControl arrive as
 * interfaces but are cast to Control, so each must be a WinForms control or the cast throws
 * InvalidCastException. Buff controls share boxConfiguration with the fixed designer controls and
 * are later told apart by type, so only BuffControl instances are removed by ClearBuffControls.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using SiedlerSim.Common;
using SiedlerSim.Controls;

namespace SiedlerSim.Main;

/// <summary>
/// Represents the main window of the application.
/// </summary>
public partial class MainForm : Form, IMainView, IView<MainPresenter>
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public MainForm()
    {
        InitializeComponent();
    }

    #endregion

    #region Public methods

    /// <inheritdoc />
    public void BeginAddControls()
    {
        // Pairs with EndAddControls so that several child controls can be added with one layout
        // pass at the end instead of one per control.
        SuspendLayout();
    }

    /// <inheritdoc />
    public void EndAddControls()
    {
        ResumeLayout();
    }

    /// <inheritdoc />
    public void AddControls(IGeneralSkillView generalSkillView, IConclusionView conclusionView, IUnitGroupView playerUnitGroupView, IUnitGroupView enemyUnitGroupView)
    {
        // All four views are checked before anything is added, so a null argument throws while the
        // form is still unchanged.
        ArgumentNullException.ThrowIfNull(generalSkillView);
        ArgumentNullException.ThrowIfNull(conclusionView);
        ArgumentNullException.ThrowIfNull(playerUnitGroupView);
        ArgumentNullException.ThrowIfNull(enemyUnitGroupView);

        var generalSkillControl = (Control)generalSkillView;
        // Docking Top places the general skill view at the top of the generals group box.
        generalSkillControl.Dock = DockStyle.Top;
        boxCustomGenerals.Controls.Add(generalSkillControl);

        var conclusionControl = (Control)conclusionView;
        conclusionControl.Dock = DockStyle.Fill;
        boxResults.Controls.Add(conclusionControl);

        var playerUnitGroupControl = (Control)playerUnitGroupView;
        // Player docks left and enemy right inside the units tab, so the two groups sit side by
        // side.
        playerUnitGroupControl.Dock = DockStyle.Left;
        tabUnits.Controls.Add(playerUnitGroupControl);

        var enemyUnitGroupControl = (Control)enemyUnitGroupView;
        enemyUnitGroupControl.Dock = DockStyle.Right;
        tabUnits.Controls.Add(enemyUnitGroupControl);

        // Copies the left padding into the right padding; with the designer values (1, 0, 16, 0)
        // the strip ends up with (1, 0, 1, 0).
        sStripStatus.Padding = new Padding(sStripStatus.Padding.Left, sStripStatus.Padding.Top, sStripStatus.Padding.Left, sStripStatus.Padding.Bottom);
    }

    /// <inheritdoc />
    public void AddBuffControl(IBuffView buffView, int left, int top)
    {
        ArgumentNullException.ThrowIfNull(buffView);

        // The caller supplies coordinates relative to boxConfiguration; no layout is done here.
        var control = (Control)buffView;
        control.Location = new Point(left, top);
        boxConfiguration.Controls.Add(control);
    }

    /// <inheritdoc />
    public void ClearBuffControls()
    {
        // Walks backwards so that RemoveAt does not shift controls that have not been checked yet.
        // Only BuffControl instances are removed and disposed, and the fixed combo box, labels and
        // button stay.
        for (var i = boxConfiguration.Controls.Count; i > 0; i--)
            if (boxConfiguration.Controls[i - 1] is BuffControl buffControl)
            {
                boxConfiguration.Controls.RemoveAt(i - 1);
                // Removing a control from a collection does not dispose it, so this is done
                // explicitly.
                buffControl.Dispose();
            }
    }

    /// <inheritdoc />
    public void ClearMessages()
    {
        lbxExample.Items.Clear();
    }

    /// <inheritdoc />
    public void AddMessage(string message)
    {
        // Messages accumulate in the example list until ClearMessages empties it.
        lbxExample.Items.Add(message);
    }

    /// <inheritdoc />
    public void SetStatusMessage(string message)
    {
        // The message label has Spring set, so it takes whatever width the other status items
        // leave free.
        sStripMessage.Text = message;
    }

    /// <inheritdoc />
    public void SetElapsedTime(string elapsedTime)
    {
        sStripTime.Text = elapsedTime;
    }

    /// <inheritdoc />
    public void SetProgress(int progress)
    {
        // Synchronize the first change.
        sStripProgress.Value = progress + (progress == sStripProgress.Maximum ? -1 : 1);
        // The first assignment goes to a neighbouring value: with Maximum 100, progress 40 sets 41
        // then 40, and progress 100 sets 99 then 100. A progress outside Minimum..Maximum throws
        // ArgumentOutOfRangeException.
        sStripProgress.Value = progress;
    }

    /// <inheritdoc />
    public void ClearOptimizationResults()
    {
        lvOptimization.Items.Clear();
    }

    /// <inheritdoc />
    public void AddOptimizationResults(IList<SimulationCostResult> simulationCostResults, ImageList imageList)
    {
        ArgumentNullException.ThrowIfNull(simulationCostResults);
        ArgumentNullException.ThrowIfNull(imageList);

        // BeginUpdate and EndUpdate suppress redrawing while the rows are added.
        lvOptimization.BeginUpdate();

        // The using captures the image list attached before this call and disposes it when the
        // block ends, after the new list has replaced it. A null previous list is allowed by
        // using.
        using (lvOptimization.SmallImageList)
        {
            lvOptimization.SmallImageList = imageList;

            for (var i = 0; i < simulationCostResults.Count; i++)
            {
                // Each result fills the columns in the order units, costs, passes; ImageIndex
                // selects the icon from the newly attached image list.
                var item = new ListViewItem(new[] { simulationCostResults[i].InitialUnits, simulationCostResults[i].RoundedCosts, simulationCostResults[i].SimulationPasses }, simulationCostResults[i].ImageIndex);
                lvOptimization.Items.Add(item);
            }
        }
        lvOptimization.EndUpdate();
    }

    #endregion

    #region Event methods

    /// <summary>
    /// Initializes the view.
    /// </summary>
    private void Initialize(object? sender, EventArgs e)
    {
        // Runs on Load, so Presenter must be assigned before the form is shown.
        Presenter.Initialize();
    }

    /// <summary>
    /// Sets the number of simulation passes depending on the click event.
    /// </summary>
    private void SetPasses(object? sender, EventArgs e)
    {
        // Assumes the double-click comes from the mouse. A right double-click sets the minimum,
        // any other button the maximum.
        if (((MouseEventArgs)e).Button == MouseButtons.Right)
            Presenter.SetPassesToMinimum();
        else
            Presenter.SetPassesToMaximum();
    }

    /// <summary>
    /// Switches the simulation mode.
    /// </summary>
    private void SwitchSimulationMode(object? sender, EventArgs e)
    {
        // Raised by a click on the status label that the Mode setter fills.
        Presenter.SwitchSimulationMode();
    }

    /// <summary>
    /// Starts optimization or the example battle.
    /// </summary>
    private async void StartSimulation(object? sender, EventArgs e)
    {
        // async void is required by the event signature. ConfigureAwait(true) resumes on the UI
        // thread after the await.
        await Presenter.StartSimulation().ConfigureAwait(true);
    }

    /// <summary>
    /// Stops optimization.
    /// </summary>
    private void StopSimulation(object? sender, EventArgs e)
    {
        // cmbStop sits at the same location as cmbStart; which one shows is set through
        // IsStartVisible and IsStopVisible.
        Presenter.StopSimulation();
    }

    /// <summary>
    /// Selects an optimization result.
    /// </summary>
    private void SelectOptimizationResult(object? sender, EventArgs e)
    {
        // SelectedIndexChanged also fires when a selection is removed, leaving no index; that case
        // is ignored.
        if (lvOptimization.SelectedIndices.Count > 0)
        {
            var index = lvOptimization.SelectedIndices[0];
            // Rows are added in list order and the list view does not sort, so the index matches
            // the position of the result among the rows added.
            Presenter.SelectOptimizationResult(index);
        }
    }

    /// <summary>
    /// Selects the previous or next worst simulation result.
    /// </summary>
    private void SelectWorstSimulationResult(object? sender, EventArgs e)
    {
        var args = (MouseEventArgs)e;

        // Only double-clicks within the top 16 pixels of the group box count. The right button
        // steps back (-1), any other button steps forward (+1).
        if (args.Y < 16)
        {
            if (args.Button == MouseButtons.Right)
                Presenter.SelectWorstSimulationResult(-1);
            else
                Presenter.SelectWorstSimulationResult(+1);
        }
    }

    /// <summary>
    /// Saves custom configuration.
    /// </summary>
    private void SaveCustomConfiguration(object? sender, FormClosingEventArgs e)
    {
        // Runs on every FormClosing, whatever the reason, and never cancels the close.
        Presenter.SaveCustomConfiguration();
    }

    /// <summary>
    /// Adds a buff.
    /// </summary>
    private void AddBuff(object? sender, EventArgs e)
    {
        // No ValueMember is set, so SelectedValue is the bound item itself, a Buff from the list
        // given to Buffs.
        Presenter.AddBuff((Buff)cbxBuff.SelectedValue!);
    }

    #endregion

    #region Boilerplate code

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    protected override void Dispose(bool disposing)
    {
        // Designer components are disposed only on an explicit Dispose call, not on the finaliser
        // path.
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <inheritdoc />
    public MainPresenter Presenter { private get; set; } = null!;

    #endregion

    #region IMainView Mitglieder

    /// <inheritdoc />
    public string Title { get => Text; set => Text = value; }

    /// <inheritdoc />
    public string Mode { set => sStripOptimization.Text = value; }

    /// <inheritdoc />
    public bool IsStartEnabled { set => cmbStart.Enabled = value; }

    /// <inheritdoc />
    public bool IsStartVisible { set => cmbStart.Visible = value; }

    /// <inheritdoc />
    public bool IsStopVisible { set => cmbStop.Visible = value; }

    /// <inheritdoc />
    public bool IsConfigurationEnabled { set => tabMain.Enabled = value; }

    /// <inheritdoc />
    public bool IsExampleVisible { set => boxExample.Visible = value; }

    /// <inheritdoc />
    public bool IsOptimizationVisible { set => boxOptimization.Visible = value; }

    /// <inheritdoc />
    public int Passes { get => (int)nudPasses.Value; set => nudPasses.Value = Math.Min(nudPasses.Maximum, value); }

    /// <inheritdoc />
    public int MaximumPasses { get => (int)nudPasses.Maximum; set => nudPasses.Maximum = value; }

    /// <inheritdoc />
    public int OptimizationCount { set => boxOptimization.Text = $"{boxOptimization.Text[..22]} ({value})"; }

    /// <inheritdoc />
    public CampCollection Camps { set => cbxCamp.DataSource = value; }

    /// <inheritdoc />
    public Camp SelectedCamp => (Camp)cbxCamp.SelectedItem;

    /// <inheritdoc />
    public IBindingList Buffs { set { cbxBuff.DataSource = value; cbxBuff.KeepSelectionOnListChanges(value); } }

    #endregion
}
