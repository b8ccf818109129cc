/*
 * Manages one team's group of unit rows. The player group lists all player units and lets a custom
 * general be chosen, while the enemy group lists the units of the selected adventure. It resolves
 * one UnitPresenter per unit, lays them out in pages, and handles their events. These events keep
 * the unit count sum in the title current, fill a unit up to the limit on maximize, and publish
 * whether the selection is valid. Initialize must run first; for the enemy group, SwitchAdventure
 * rebuilds the rows and publishes the adventure's buffs, and SwitchPage publishes which units to
 * show.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;

namespace SiedlerSim.Controls;

public class UnitGroupPresenter : AbstractPresenter<IUnitGroupView, UnitGroupPresenter>
{
    private readonly IEventAggregator eventAggregator;
    private readonly Configuration configuration;
    private readonly ILifetimeScope lifetimeScope;
    private readonly Team team;
    private readonly int pageSize;

    private readonly List<UnitPresenter> addedUnitPresenter = [];

    private bool isAdventureSwitchEnabled;

    public CustomGeneral? SelectedCustomGeneral => View.SelectedCustomGeneral;

    public UnitGroupPresenter(
        IEventAggregator eventAggregator,
        Configuration configuration,
        ILifetimeScope lifetimeScope,
        Team team)
    {
        this.eventAggregator = eventAggregator;
        this.configuration = configuration;
        this.lifetimeScope = lifetimeScope;
        this.team = team;

        // Player pages hold 16 units and enemy pages 15.
        this.pageSize = team == Team.Player ? 16 : 15;
    }

    public void Initialize()
    {
        // Only the enemy group chooses adventures; the player group chooses custom generals
        // instead.
        bool isAdventure = team == Team.Enemy;

        View.IsAdventureSelectable = isAdventure;
        View.IsCustomGeneralSelectable = !isAdventure;
        SetUnitGroupTitle(0);

        if (isAdventure)
        {
            View.Adventures = configuration.Adventures
                .Where(a => a.IsVisible)
                .OrderBy(a => a.DisplayName)
                .ToList();

            // The switch flag is set only after the selection is assigned, so SwitchAdventure does
            // nothing if it runs while the view is being filled. It is then called once directly.
            View.SelectedAdventure = configuration.Adventures[configuration.LastSelectedAdventure];
            isAdventureSwitchEnabled = true;

            SwitchAdventure();
        }
        else
        {
            View.CustomGenerals = configuration.CustomGenerals;

            InitializeUnits();

            eventAggregator.GetEvent<CustomGeneralTypeChanged>()
                .Subscribe(CustomGeneralTypeChanged);

            eventAggregator.GetEvent<SimulationModeChanged>()
                .Subscribe(SimulationModeChanged);
        }
    }

    public void SwitchAdventure()
    {
        if (isAdventureSwitchEnabled)
        {
            InitializeUnits();
            SetUnitGroupTitle(0);

            // Stores the chosen type so the next Initialize preselects it.
            configuration.LastSelectedAdventure = View.SelectedAdventure!.AdventureType;

            eventAggregator.GetEvent<AdventureBuffsChanged>()
                .Publish(configuration.Adventures[View.SelectedAdventure.AdventureType].Buffs);
        }
    }

    public void SwitchCustomGeneral()
    {
        // With no custom general selected, the plain "General" type is shown.
        string generalType = View.SelectedCustomGeneral is not null ? View.SelectedCustomGeneral.GeneralType : "General";
        General general = configuration.Generals[generalType];

        View.GeneralIcon = configuration.Icons[general.IconNumber];
        View.ToolTipTitle = general.DisplayName;
        View.ToolTipText = general.GetToolTipText();
    }

    public void SwitchPage(int pageIndex)
    {
        // Uses the same enemy and adventure filter as InitializeUnits and pages by pageSize. Each
        // UnitPresenter hides itself unless its unit is in the published array.
        Unit[] pageUnits = configuration.Units
            .Where(u => u.Team == Team.Enemy && u.Adventures.Contains(View.SelectedAdventure!.AdventureType))
            .OrderBy(u => u.Priority)
            .Skip(pageIndex * pageSize)
            .Take(pageSize)
            .ToArray();

        eventAggregator.GetEvent<UnitPageChanged>()
            .Publish(pageUnits);
    }

    public void ResetUnitCounts()
    {
        eventAggregator.GetEvent<UnitCountReseted>()
            .Publish(team);
    }

    /// <summary>
    /// Only units with a positive count become blocks.
    /// </summary>
    public IList<UnitBlock> GetUnitBlocks() =>
        addedUnitPresenter
            .Where(up => up.UnitCount > 0)
            .Select(up => new UnitBlock(up.Unit, up.UnitCount))
            .ToList();

    public IList<string> GetSelectedUnitTypes() =>
        addedUnitPresenter
            .Where(up => up.Checked)
            .Select(up => up.Unit.Type)
            .ToList();

    public int GetSelectedUnitTypeCount() => addedUnitPresenter
        .Where(up => up.Checked)
        .Count();

    private void InitializeUnits()
    {
        View.BeginAddControls();

        IEnumerable<Unit> units = configuration.Units
            .Where(u => u.Team == team);

        // Enemy rows are rebuilt on every adventure switch, so the old controls and presenters are
        // dropped first.
        if (team == Team.Enemy)
        {
            View.RemoveAddedControls();
            addedUnitPresenter.Clear();

            units = units.Where(u => u.Adventures.Contains(View.SelectedAdventure!.AdventureType));
        }

        // If exactly one unit would spill onto a second page, the page grows by one so that all
        // units fit. With pageSize 15 and 16 units, unitPageSize is 16 and pageCount is 1. With 17
        // units it stays 15 and pageCount is 2.
        int unitPageSize = this.pageSize + (units.Count() == this.pageSize + 1 ? 1 : 0);
        int pageCount = (int)Math.Ceiling((double)units.Count() / unitPageSize);

        for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
        {
            Unit[] pageUnits = units
                .OrderBy(u => u.Priority)
                .Skip(pageIndex * unitPageSize)
                .Take(unitPageSize)
                .ToArray();

            InitializePageUnits(pageIndex, pageUnits);

            // Page buttons are added only when there is more than one page, at offset 16 plus 24
            // per page.
            if (pageCount > 1)
                View.AddPageButton(16 + 24 * pageIndex, pageIndex);
        }

        View.EndAddControls();
    }

    private void InitializePageUnits(int pageIndex, Unit[] pageUnits)
    {
        bool isFirstPage = pageIndex == 0;

        for (int i = 0; i < pageUnits.Length; i++)
        {
            // A new presenter is resolved per unit, with the unit passed as a typed constructor
            // parameter.
            UnitPresenter presenter = lifetimeScope.Resolve<UnitPresenter>(
                new TypedParameter(typeof(Unit), pageUnits[i]));

            // Rows are spaced 34 pixels apart, starting at offset 60.
            View.AddUnitControl(presenter.View, 60 + 34 * i, isFirstPage);

            presenter.MaximizeUnitNumberRequested += UnitPresenter_MaximizeUnitNumberRequested;
            presenter.ValueChanged += UnitPresenter_ValueChanged;
            presenter.SelectionChanged += UnitPresenter_SelectionChanged;

            addedUnitPresenter.Add(presenter);
        }
    }

    private void SetUnitGroupTitle(decimal unitCountSum)
    {
        View.Title = $"{configuration.Translations["Units"].Value} {(team == Team.Enemy
            ? configuration.Translations["Enemy"].Value
            : configuration.Translations["Player"].Value)} ({unitCountSum})";
    }

    private decimal GetUnitCountSum()
    {
        decimal unitCountSum = 0;

        for (int i = 0; i < addedUnitPresenter.Count; i++)
            unitCountSum += addedUnitPresenter[i].UnitCount;

        return unitCountSum;
    }

    /// <summary>
    /// For the player with a custom general, the limit is the general's MaximumUnits plus any
    /// GarrisonAnnex increase. Otherwise the limit is EnemyMaximumUnits until the sum reaches it,
    /// and after that the sum rounded up to the next hundred. For example, sum 250 gives
    /// ceil(2.505)*100 = 300, while sum 300 gives ceil(3.005)*100 = 400.
    /// </summary>
    private int GetMaximumUnits(decimal unitCountSum)
    {
        if (team == Team.Player && View.SelectedCustomGeneral is not null)
        {
            CustomGeneral customGeneral = View.SelectedCustomGeneral;
            Effect? garrisonAnnexEffect = customGeneral.GetEffect(configuration.Skills, "GarrisonAnnex");
            int garrisonAnnexIncrease = garrisonAnnexEffect?.MaximumUnitsIncrease ?? 0;

            return configuration.Generals[customGeneral.GeneralType].MaximumUnits + garrisonAnnexIncrease;
        }

        return unitCountSum < configuration.EnemyMaximumUnits
            ? configuration.EnemyMaximumUnits
            : (int)Math.Ceiling((double)unitCountSum / 100 + 0.005) * 100;
    }

    private void ValidateUnitSelectionRequirements(bool isOptimization)
    {
        int unitSelectionCount = GetSelectedUnitTypeCount();
        // Optimization needs at least two checked unit types; outside optimization the selection
        // is always valid.
        bool isValid = !isOptimization || unitSelectionCount > 1;

        eventAggregator.GetEvent<UnitSelectionChanged>()
            .Publish(isValid);
    }

    private void UnitPresenter_MaximizeUnitNumberRequested(object? sender, EventArgs e)
    {
        var presenter = (UnitPresenter)sender!;
        decimal unitCountSum = GetUnitCountSum();
        decimal maximumUnits = GetMaximumUnits(unitCountSum);

        // Adds the remaining room under the limit to this unit, but only if the result stays above
        // zero. With limit 200 and sum 150, a unit at 30 becomes 80. With limit 200 and sum 230, a
        // unit at 50 drops to 20.
        if (presenter.UnitCount + maximumUnits - unitCountSum > 0)
            presenter.UnitCount += maximumUnits - unitCountSum;
    }

    private void UnitPresenter_ValueChanged(object? sender, EventArgs e)
    {
        decimal unitCountSum = GetUnitCountSum();

        SetUnitGroupTitle(unitCountSum);
    }

    /// <summary>
    /// Validates as if optimization mode were active.
    /// </summary>
    private void UnitPresenter_SelectionChanged(object? sender, EventArgs e) =>
        ValidateUnitSelectionRequirements(true);

    private void CustomGeneralTypeChanged(General general) =>
        View.GeneralIcon = configuration.Icons[general.IconNumber];

    private void SimulationModeChanged(bool isOptimization) =>
        ValidateUnitSelectionRequirements(isOptimization);
}
