/*
 * Handles one unit row and mirrors the view's count and check state. It raises maximize, value and
 * selection events for the group presenter, and it reacts to aggregator events. Player units
 * follow the simulation mode and optimization results, while enemy units show or hide as pages
 * change. Reset and simulation-result subscriptions are made in Initialize, the others in the
 * constructor.
 */
using SiedlerSim.Common;
using SiedlerSim.Common.Events;

namespace SiedlerSim.Controls;

public class UnitPresenter : AbstractPresenter<IUnitView, UnitPresenter>
{
    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check.
    /// </summary>
    public event EventHandler MaximizeUnitNumberRequested = (_, _) => { };
    public event EventHandler ValueChanged = (_, _) => { };
    public event EventHandler SelectionChanged = (_, _) => { };

    private readonly IEventAggregator eventAggregator;
    private readonly Configuration configuration;

    public Unit Unit { get; private set; }

    /// <summary>
    /// Reads and writes the view directly and keeps no separate count.
    /// </summary>
    public decimal UnitCount
    {
        get => View.UnitCount;
        set => View.UnitCount = value;
    }

    public bool Checked => View.IsChecked;

    public UnitPresenter(IEventAggregator eventAggregator, Configuration configuration, Unit unit)
    {
        ArgumentNullException.ThrowIfNull(eventAggregator, nameof(eventAggregator));
        ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));
        ArgumentNullException.ThrowIfNull(unit, nameof(unit));

        this.eventAggregator = eventAggregator;
        this.configuration = configuration;

        Unit = unit;

        if (Unit.Team == Team.Player)
        {
            eventAggregator.GetEvent<SimulationModeChanged>()
                .Subscribe(SimulationModeChanged);

            eventAggregator.GetEvent<OptimizationResultSelected>()
                .Subscribe(OptimizationResultSelected);
        }
        else
        {
            eventAggregator.GetEvent<UnitPageChanged>()
                .Subscribe(UnitPageChanged);
        }
    }

    public void MinimizeUnitNumber() => UnitCount = 0;

    public void MaximizeUnitNumber() => MaximizeUnitNumberRequested(this, EventArgs.Empty);

    public void ChangeValue() => ValueChanged(this, EventArgs.Empty);

    public void ChangeSelection() => SelectionChanged(this, EventArgs.Empty);

    public void Initialize()
    {
        View.Icon = configuration.Icons[Unit.IconNumber];
        View.UnitName = Unit.DisplayName;
        View.ToolTip = Unit.GetToolTipText();

        eventAggregator.GetEvent<UnitCountReseted>()
            .Subscribe(UnitCountReseted);

        eventAggregator.GetEvent<SimulationUnitResultSelected>()
            .Subscribe(SimulationUnitResultSelected);
    }

    private void SimulationModeChanged(bool isOptimization) => View.IsNumericSelection = !isOptimization;

    public void OptimizationResultSelected(IList<UnitBlock> unitBlocks)
    {
        // Units missing from the result are set to zero only on the player side.
        UnitBlock? unitBlock = unitBlocks.FirstOrDefault(ub => ub.Unit.Type == Unit.Type);

        if (unitBlock is not null)
            View.UnitCount = unitBlock.InitialCount;
        else if (Unit.Team == Team.Player)
            View.UnitCount = 0;
    }

    private void UnitPageChanged(Unit[] units) => View.IsVisible = units.Contains(Unit);

    private void UnitCountReseted(Team team)
    {
        // Counts are cleared only for the matching team, and for the player only in numeric mode.
        // When the player is reset outside numeric mode, the checkboxes are cleared instead.
        if (Unit.Team == team && (View.IsNumericSelection || team == Team.Enemy))
            View.UnitCount = 0;

        if (team == Team.Player && !View.IsNumericSelection)
            View.IsChecked = false;
    }

    private void SimulationUnitResultSelected(SimulationUnitResult simulationUnitResult)
    {
        // Adds Worst to the count and clamps at zero. A count of 10 with Worst -4 gives 6, and
        // with Worst -15 gives 0.
        if (Unit.Type == simulationUnitResult.Unit.Type)
            View.UnitCount = Math.Max(0, View.UnitCount + simulationUnitResult.Worst);
    }
}
