/*
 * Drives the main window. It gathers unit blocks, camp, passes and activated buffs from the child
 * presenters and the view, runs either one fight simulation or an optimization on a worker task,
 * and hands results to other presenters through the event aggregator. Initialize resolves the
 * child presenters and builds the buff selection before it subscribes to events, so it must run
 * before any other public method. The start button is enabled only when two flags set by events
 * are both true. The buff bar is rebuilt from the shared BuffSelection whenever that selection
 * changes.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;
using SiedlerSim.Controls;
using SiedlerSim.Simulation;
using System.Reflection;
using System.Threading;

namespace SiedlerSim.Main;

public class MainPresenter : AbstractPresenter<IMainView, MainPresenter>, IDisposable
{
    private readonly IEventAggregator eventAggregator;
    private readonly Configuration configuration;
    private readonly ILifetimeScope lifetimeScope;
    /// <summary>
    /// Both unit group presenters stay null until InitializeSubControls resolves them; the player
    /// one supplies the custom general and unit types, the enemy one only unit blocks.
    /// </summary>
    private UnitGroupPresenter? playerUnitGroupPresenter;
    private UnitGroupPresenter? enemyUnitGroupPresenter;
    private CancellationTokenSource? cancellationTokenSource;
    /// <summary>
    /// Results of the last optimization, indexed by the position the view passes to
    /// SelectOptimizationResult.
    /// </summary>
    private IList<SimulationCostResult>? simulationCostResults;
    /// <summary>
    /// Holds the buffs not yet activated; a configured buff missing from this set counts as active
    /// and gets a control in the buff bar.
    /// </summary>
    private BuffSelection? availableBuffs;
    private bool isGeneralSelectable;
    private bool isValidUnitSelection;
    private bool isOptimization;

    public MainPresenter(IEventAggregator eventAggregator, Configuration configuration, ILifetimeScope lifetimeScope)
    {
        ArgumentNullException.ThrowIfNull(eventAggregator, nameof(eventAggregator));
        ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));
        ArgumentNullException.ThrowIfNull(lifetimeScope, nameof(lifetimeScope));
        this.eventAggregator = eventAggregator;
        this.configuration = configuration;
        this.lifetimeScope = lifetimeScope;
        // Start stays disabled until at least one custom general is configured; later changes
        // arrive through CustomGeneralCountChanged.
        this.isGeneralSelectable = configuration.CustomGenerals.Count > 0;
        this.isValidUnitSelection = true;
        this.isOptimization = false;
    }

    public void Initialize()
    {
        var assemblyName = Assembly.GetExecutingAssembly().GetName();
        if (assemblyName.Version != null)
        {
            View.Title = $"{View.Title} - {assemblyName.Version.Major}.{assemblyName.Version.Minor}.{assemblyName.Version.Build}";
        }
        View.Mode = configuration.Translations["Simulation"].Value;
        View.Camps = configuration.Camps;
        View.MaximumPasses = configuration.MaximumSimulationPasses;
        View.Passes = configuration.DefaultSimulationPasses;
        View.IsStartEnabled = isGeneralSelectable && isValidUnitSelection;
        // Sub-controls and the buff selection must exist before any handler below can fire, since
        // the handlers dereference availableBuffs.
        InitializeSubControls();
        eventAggregator.GetEvent<CustomGeneralCountChanged>().Subscribe(CustomGeneralCountChanged);
        eventAggregator.GetEvent<UnitSelectionChanged>().Subscribe(UnitSelectionChanged);
        eventAggregator.GetEvent<AdventureBuffsChanged>().Subscribe(AdventureBuffsChanged);
        eventAggregator.GetEvent<BuffRemoved>().Subscribe(BuffRemoved);
        // Capturing the current context lets the UIThread subscriptions for status, progress and
        // hit messages be marshalled to the thread that called Initialize, so Initialize must be
        // called on the UI thread.
        eventAggregator.GetEvent<StatusMessageSent>().SynchronizationContext = SynchronizationContext.Current;
        eventAggregator.GetEvent<StatusMessageSent>().Subscribe(StatusMessageSent, ThreadOption.UIThread);
        eventAggregator.GetEvent<ProgressChanged>().SynchronizationContext = SynchronizationContext.Current;
        eventAggregator.GetEvent<ProgressChanged>().Subscribe(ProgressChanged, ThreadOption.UIThread);
        eventAggregator.GetEvent<UnitHit>().SynchronizationContext = SynchronizationContext.Current;
        eventAggregator.GetEvent<UnitHit>().Subscribe(UnitHit, ThreadOption.UIThread);
    }

    private void InitializeSubControls()
    {
        var generalSkillPresenter = lifetimeScope.Resolve<GeneralSkillPresenter>();
        var conclusionPresenter = lifetimeScope.Resolve<ConclusionPresenter>();
        // Each Resolve yields a separate UnitGroupPresenter; the Team parameter decides which side
        // it edits.
        this.playerUnitGroupPresenter = lifetimeScope.Resolve<UnitGroupPresenter>(new TypedParameter(typeof(Team), Team.Player));
        this.enemyUnitGroupPresenter = lifetimeScope.Resolve<UnitGroupPresenter>(new TypedParameter(typeof(Team), Team.Enemy));
        // BeginAddControls and EndAddControls bracket the additions; UpdateBuffControls opens and
        // closes its own pair inside this one.
        View.BeginAddControls();
        View.AddControls(generalSkillPresenter.View, conclusionPresenter.View, playerUnitGroupPresenter.View, enemyUnitGroupPresenter.View);
        this.availableBuffs = new BuffSelection(configuration);
        UpdateBuffControls();
        View.Buffs = availableBuffs;
        View.EndAddControls();
    }

    public void AddBuff(Buff buff)
    {
        // Active buffs are the configured ones missing from availableBuffs, so with 12 configured
        // and 4 available, 8 are active and one more may be added; at 9 active the request is
        // ignored.
        if (configuration.Buffs.Count - availableBuffs!.Count < 9)
        {
            availableBuffs.Remove(buff);
            UpdateBuffControls();
        }
    }

    public void SwitchSimulationMode()
    {
        this.isOptimization = !isOptimization;
        eventAggregator.GetEvent<SimulationModeChanged>().Publish(isOptimization);
        View.IsExampleVisible = !isOptimization;
        View.IsOptimizationVisible = isOptimization;
        // The translation key doubles as the mode name shown in the view.
        var mode = isOptimization ? "Optimization" : "Simulation";
        View.Mode = configuration.Translations[mode].Value;
    }

    public async Task StartSimulation()
    {
        // Swaps start for stop and resets messages, elapsed time and progress before the run;
        // EndSimulation swaps them back.
        View.IsStartVisible = false;
        View.IsStopVisible = true;
        View.ClearMessages();
        View.SetElapsedTime(string.Empty);
        View.SetProgress(0);
        if (isOptimization)
        {
            await RunOptimization().ConfigureAwait(true);
        }
        else
        {
            await RunSimulation().ConfigureAwait(true);
        }
    }

    private void EndSimulation(IResultDuration result)
    {
        // Formats seconds with three decimals, so a 2.5 second run shows "2.500 s".
        var time = $"{result.Duration.TotalSeconds:0.000} s";
        View.SetElapsedTime(time);
        View.SetStatusMessage(configuration.Translations["Finished"].Value);
        View.SetProgress(0);
        View.IsStopVisible = false;
        View.IsStartVisible = true;
    }

    private async Task RunOptimization()
    {
        var optimizationConfiguration = GetOptimizationConfiguration();
        // The configuration is passed as a typed parameter so the container builds a new
        // FightOptimization around it while supplying its other dependencies.
        var optimization = this.lifetimeScope.Resolve<FightOptimization>(new TypedParameter(typeof(OptimizationConfiguration), optimizationConfiguration));
        // Run executes on a thread-pool thread so the window stays responsive;
        // ConfigureAwait(true) brings the continuation back to the UI context before the view is
        // touched.
        var optimizationResult = await Task.Run(() =>
        {
            return optimization.Run();
        }).ConfigureAwait(true);
        // Stored before binding because BindOptimizationResults and SelectOptimizationResult read
        // this field.
        simulationCostResults = optimizationResult.SimulationCostResults;
        BindOptimizationResults();
        EndSimulation(optimizationResult);
    }

    private async Task RunSimulation()
    {
        var simulationConfiguration = GetSimulationConfiguration();
        var simulation = this.lifetimeScope.Resolve<FightSimulation>(new TypedParameter(typeof(SimulationConfiguration), simulationConfiguration));
        var simulationResult = await Task.Run(() =>
        {
            return simulation.Run<SimulationResult>();
        }).ConfigureAwait(true);
        // Other presenters receive the result through this event; this presenter itself only shows
        // the elapsed time and status.
        eventAggregator.GetEvent<SimulationResultCalculated>().Publish(simulationResult);
        EndSimulation(simulationResult);
    }

    public void SelectWorstSimulationResult(int direction)
    {
        eventAggregator.GetEvent<WorstSimulationResultSelected>().Publish(direction);
    }

    public void StopSimulation()
    {
        // Signals the token that the most recent configuration builder handed to the run.
        cancellationTokenSource!.Cancel();
    }

    public void SelectOptimizationResult(int selectedIndex)
    {
        // Publishes the chosen result twice: once as a whole result and once as its player unit
        // blocks for OptimizationResultSelected subscribers.
        var simulationCostResult = simulationCostResults![selectedIndex];
        eventAggregator.GetEvent<SimulationResultCalculated>().Publish(simulationCostResult);
        eventAggregator.GetEvent<OptimizationResultSelected>().Publish(simulationCostResult.PlayerUnitBlocks);
    }

    public void SetPassesToMinimum()
    {
        View.Passes = 1;
    }

    public void SetPassesToMaximum()
    {
        View.Passes = configuration.MaximumSimulationPasses;
    }

    public void SaveCustomConfiguration()
    {
        configuration.SaveCustomConfiguration();
    }

    private SimulationConfiguration GetSimulationConfiguration()
    {
        // A new token source per run, so a cancelled earlier run does not cancel this one.
        this.cancellationTokenSource = new CancellationTokenSource();
        // Passes and camp come from the view; the activated buffs are copied into a new list, so
        // later changes to the selection do not change the list this run holds.
        return new SimulationConfiguration()
        {
            CustomGeneral = playerUnitGroupPresenter!.SelectedCustomGeneral!,
            PlayerUnitBlocks = playerUnitGroupPresenter!.GetUnitBlocks(),
            EnemyUnitBlocks = enemyUnitGroupPresenter!.GetUnitBlocks(),
            Passes = View.Passes,
            Camp = View.SelectedCamp,
            Buffs = availableBuffs!.GetActivatedBuffs().ToList(),
            CancellationToken = cancellationTokenSource.Token,
        };
    }

    private OptimizationConfiguration GetOptimizationConfiguration()
    {
        this.cancellationTokenSource = new CancellationTokenSource();
        // Unlike a simulation, an optimization gets only the selected player unit types and no
        // pass count.
        return new OptimizationConfiguration()
        {
            CustomGeneral = playerUnitGroupPresenter!.SelectedCustomGeneral!,
            PlayerUnitTypes = playerUnitGroupPresenter!.GetSelectedUnitTypes(),
            EnemyUnitBlocks = enemyUnitGroupPresenter!.GetUnitBlocks(),
            Camp = View.SelectedCamp,
            Buffs = availableBuffs!.GetActivatedBuffs().ToList(),
            CancellationToken = cancellationTokenSource.Token,
        };
    }

    private void BindOptimizationResults()
    {
        var statusImageList = GetStatusImageList();
        View.ClearOptimizationResults();
        View.AddOptimizationResults(simulationCostResults!, statusImageList);
        View.OptimizationCount = simulationCostResults!.Count;
        // The first result is shown automatically; with an empty list nothing is published.
        if (simulationCostResults!.Count > 0)
        {
            SelectOptimizationResult(0);
        }
    }

    private static ImageList GetStatusImageList()
    {
        var result = new ImageList();
        // The order red, yellow, green fixes the image indexes 0, 1 and 2 passed with the results
        // to AddOptimizationResults.
        var imageList = new[]
        {
            Common.Properties.Resources.red,
            Common.Properties.Resources.yellow,
            Common.Properties.Resources.green,
        };
        result.Images.AddRange(imageList);
        return result;
    }

    private void CustomGeneralCountChanged(bool isGeneralSelectable)
    {
        this.isGeneralSelectable = isGeneralSelectable;
        // Start needs both a selectable general and a valid unit selection.
        View.IsStartEnabled = isGeneralSelectable && isValidUnitSelection;
    }

    private void UnitSelectionChanged(bool isValidUnitSelection)
    {
        this.isValidUnitSelection = isValidUnitSelection;
        View.IsStartEnabled = isGeneralSelectable && isValidUnitSelection;
    }

    private void AdventureBuffsChanged(IList<string> adventureBuffs)
    {
        // Reset rebuilds the selection from the adventure's buff names; the status line shows a
        // notice only when that list is non-empty and is cleared otherwise.
        availableBuffs!.Reset(adventureBuffs);
        UpdateBuffControls();
        var message = adventureBuffs.Count > 0 ? configuration.Translations["BuffsActivated"].Value : string.Empty;
        View.SetStatusMessage(message);
    }

    private void BuffRemoved(Buff buff)
    {
        // Returning the buff to the available set makes UpdateBuffControls drop its control.
        availableBuffs!.Add(buff);
        UpdateBuffControls();
    }

    private void UpdateBuffControls()
    {
        View.BeginAddControls();
        View.ClearBuffControls();
        int offset = 0;
        // Iterates the configured buffs rather than the selection, so controls keep configuration
        // order.
        foreach (var buff in configuration.Buffs)
        {
            if (!availableBuffs!.Contains(buff))
            {
                var buffPresenter = lifetimeScope.Resolve<BuffPresenter>(new TypedParameter(typeof(Buff), buff));
                // Controls sit 40 units apart starting at x 80 on row 121, so the third active
                // buff (offset 2) lands at x 160.
                View.AddBuffControl(buffPresenter.View, 80 + offset++ * 40, 121);
            }
        }
        View.EndAddControls();
    }

    private void StatusMessageSent(string message)
    {
        View.SetStatusMessage(message);
    }

    private void UnitHit(string message)
    {
        View.AddMessage(message);
    }

    private void ProgressChanged(int progress)
    {
        View.SetProgress(progress);
    }

    /// <summary>
    /// Only the token source is owned here, so the disposing branch has nothing else to release.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The token source stays null until the first run.
            cancellationTokenSource?.Dispose();
        }
    }
}
