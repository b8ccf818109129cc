/*
 * Runs the program's jobs end to end on the real main window: start-up, simulation, stopping,
 * optimization, worst results, custom generals, saving, buffs, paging, count shortcuts and
 * tooltips. Each test makes its own App, sets counts through the unit views and calls the
 * presenter methods that buttons would call. App.Wait lets asynchronous runs finish while the
 * window keeps handling messages. The expected texts and numbers come from the shipped
 * configuration and its German display names.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;
using SiedlerSim.Controls;
using SiedlerSim.Main;
using Xunit;

namespace SiedlerSim.Tests;

/// <summary>
/// One test a job of the program, driven through the presenter calls that the controls' handlers
/// make.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsBothUnitGroupsTheSettingsAndTheStatusStrip()
    {
        using var app = new App();

        // There are nine player units and four enemy units, all without counts, so the enemy box
        // title shows a total of 0.
        Assert.Equal(9, app.Units(Team.Player).Count());
        Assert.Equal(["Plünderer", "Schläger", "Wachhund", "Steinwerfer"], app.Units(Team.Enemy).Select(u => u.Controls["lblUnit"]!.Text));
        Assert.Equal("Einheiten Gegner (0)", app.Group(Team.Enemy).Controls["boxUnits"]!.Text);
        Assert.Equal("Simulation", app.Find<StatusStrip>("sStripStatus").Items["sStripOptimization"]!.Text);
        Assert.Equal("General", Assert.Single(app.Configuration.CustomGenerals).Name);
        // The built-in unknown icon, then 20 icons a row of the 600x90 sheet.
        Assert.Equal(61, app.Configuration.Icons.Count);
        // After the second tab is selected and messages are pumped, it shows five skill controls
        // and a level sum of 0 out of 21.
        app.Find<TabControl>("tabMain").SelectedIndex = 1;
        App.Pump();
        Assert.Equal(5, app.All<SkillControl>().Count());
        Assert.Equal("0 / 21", app.Find<Label>("lblSkillSum").Text);
        // Closing before any run has no token source to release.
        app.Presenter.Dispose();
    }

    [Fact]
    public void SimulationShowsTheExampleBattleAndTheResultTable()
    {
        using var app = new App();
        // 100 recruits against one plunderer over 20 passes: every pass is won in one round
        // without losses.
        App.Count(app.Unit("Rekrut"), 100);
        App.Count(app.Unit("Plünderer"), 1);
        ((IMainView)app.Form).Passes = 20;

        App.Wait(app.Presenter.StartSimulation());

        var log = app.Find<ListBox>("lbxExample").Items.Cast<string>().ToList();
        Assert.Equal("=== Runde 1 ===", log[0]);
        Assert.Equal("=== Normaler Schlag ===", log[1]);
        Assert.StartsWith("Rekrut 1 trifft Plünderer 1 mit ", log[2]);
        Assert.Equal("=== Nach dem Kampf ===", log[^1]);
        var rows = app.Rows();
        Assert.Contains("Rekrut|100|0.00|0|0", rows);
        // The plunderer is lost in each pass, giving an average of 1.00 and 1 in both other
        // columns.
        Assert.Contains("Plünderer|1|1.00|1|1", rows);
        Assert.Contains("Ergebnis||Sieg|Sieg|Sieg", rows);
        // One enemy loss gives 5 experience unraised, because the start-up general has no skill
        // levels, unlike the FastLearner in CommonTests.
        Assert.Contains("Erfahrung||5|5|5", rows);
        Assert.Contains("Runden||1.00|1|1", rows);
        Assert.Equal("Fertig", app.Find<StatusStrip>("sStripStatus").Items["sStripMessage"]!.Text);
        // The time field only has to end in seconds, since its value varies.
        Assert.EndsWith(" s", app.Find<StatusStrip>("sStripStatus").Items["sStripTime"]!.Text);
    }

    [Fact]
    public void StopEndsTheRunWithTheResultOfTheFinishedPasses()
    {
        using var app = new App();
        SimulationResult? result = null;
        // The lambda writes the captured result that the test reads later, so the closure that the
        // event holds weakly stays reachable until the assertion.
        Action<SimulationResult> resultCalculated = r => result = r;
        app.Container.Resolve<IEventAggregator>().GetEvent<SimulationResultCalculated>().Subscribe(resultCalculated);
        App.Count(app.Unit("Rekrut"), 200);
        App.Count(app.Unit("Schläger"), 200);
        app.Presenter.SetPassesToMaximum();

        var run = app.Presenter.StartSimulation();
        // While running, the Stop button is shown; after the run, Start is back.
        Assert.True(app.Find<Button>("cmbStop").Visible);
        Thread.Sleep(500);
        app.Presenter.StopSimulation();
        App.Wait(run);

        // With 100000 passes set, the stopped run must have counted at least one pass but fewer
        // than all of them.
        Assert.InRange(result!.UnitResults["R"].PassCount, 1, 99999);
        Assert.Contains(app.Rows(), r => r.StartsWith("Ergebnis|"));
        Assert.True(app.Find<Button>("cmbStart").Visible);
    }

    [Fact]
    public void OptimizationListsArmiesByCostAndShowsTheFirst()
    {
        using var app = new App();
        App.Count(app.Unit("Plünderer"), 10);
        app.Presenter.SwitchSimulationMode();
        var start = app.Find<Button>("cmbStart");
        // In optimization mode, units are chosen by check box instead of by count.
        Assert.False(((IUnitView)app.Unit("Rekrut")).IsNumericSelection);
        Assert.True(app.Find<GroupBox>("boxOptimization").Visible);

        ((IUnitView)app.Unit("Rekrut")).IsChecked = true;
        // One checked player unit leaves Start disabled; a second one enables it.
        Assert.False(start.Enabled);
        ((IUnitView)app.Unit("Bogenschütze")).IsChecked = true;
        Assert.True(start.Enabled);
        App.Wait(app.Presenter.StartSimulation());

        var items = app.Find<ListView>("lvOptimization").Items.Cast<ListViewItem>().ToList();
        Assert.NotEmpty(items);
        Assert.EndsWith($"({items.Count})", app.Find<GroupBox>("boxOptimization").Text);
        // Costs are parsed from the second column and must already be in ascending order; image
        // indexes stay between 0 and 2, as in SimulationCostResult.
        var costs = items.Select(i => double.Parse(i.SubItems[1].Text)).ToList();
        Assert.Equal(costs.OrderBy(c => c), costs);
        Assert.All(items, i => Assert.InRange(i.ImageIndex, 0, 2));
        // The cheapest army is applied to the views: its text, in the form count then acronym as
        // in 10R 10M from the cost test, must equal the nonzero counts.
        var counts = new[] { ("Rekrut", "R"), ("Bogenschütze", "B") }.Select(u => (Count: ((IUnitView)app.Unit(u.Item1)).UnitCount, Acronym: u.Item2));
        Assert.Equal(items[0].Text, string.Join(" ", counts.Where(c => c.Count > 0).Select(c => $"{c.Count}{c.Acronym}")));
        Assert.Contains(app.Rows(), r => r.StartsWith("Rekrut|"));
    }

    [Fact]
    public void WorstResultsMoveEachUnitCountByItsWorstLoss()
    {
        using var app = new App();
        App.Count(app.Unit("Rekrut"), 100);
        App.Count(app.Unit("Plünderer"), 1);
        App.Wait(app.Presenter.StartSimulation());

        // The plunderer's worst loss is 1, so +1 raises its count to 1 + 1 = 2; the recruits lost
        // none and stay at 100; -1 then goes back to 1.
        app.Presenter.SelectWorstSimulationResult(+1);
        Assert.Equal(2, ((IUnitView)app.Unit("Plünderer")).UnitCount);
        Assert.Equal(100, ((IUnitView)app.Unit("Rekrut")).UnitCount);
        app.Presenter.SelectWorstSimulationResult(-1);
        Assert.Equal(1, ((IUnitView)app.Unit("Plünderer")).UnitCount);
    }

    [Fact]
    public void CustomGeneralsAreCreatedRenamedSkilledAndDeleted()
    {
        using var app = new App();
        app.Find<TabControl>("tabMain").SelectedIndex = 1;
        App.Pump();
        var view = (IGeneralSkillView)app.All<GeneralSkillControl>().Single();
        var presenter = App.PresenterOf<GeneralSkillPresenter>((Control)view);
        var playerGroup = (IUnitGroupView)app.Group(Team.Player);

        presenter.CreateCustomGeneral();
        // Typing the name letter by letter, with a pump after each, must end with one renamed
        // general, sorted before General and still selected in the player group.
        foreach (var name in new[] { "A", "An", "Anna" })
        {
            view.CustomGeneralName = name;
            App.Pump();
        }
        Assert.Equal(["Anna", "General"], app.Configuration.CustomGenerals.Select(g => g.Name));
        Assert.Equal("Anna", playerGroup.SelectedCustomGeneral.Name);

        // Down from General is FieldSurgeon, and up goes back.
        presenter.SwitchGeneralTypeDown();
        Assert.Equal("FieldSurgeon", view.SelectedCustomGeneral.GeneralType);
        presenter.SwitchGeneralTypeUp();
        Assert.Equal("General", view.SelectedCustomGeneral.GeneralType);

        var garrisonAnnex = App.PresenterOf<SkillPresenter>(app.All<SkillControl>().First());
        // Four raises of GarrisonAnnex stop at level 3, so the sum is 3 / 21; one lowering then
        // leaves 2.
        for (var i = 0; i < 4; i++)
            garrisonAnnex.IncreaseLevel();
        Assert.Equal("3 / 21", app.Find<Label>("lblSkillSum").Text);
        garrisonAnnex.DecreaseLevel();
        Assert.Equal(2, view.SelectedCustomGeneral.Skills["GarrisonAnnex"].Level);

        // Deleting the new general selects General again; deleting that one leaves none, which
        // disables Start and Delete.
        presenter.DeleteCustomGeneral();
        Assert.Equal("General", playerGroup.SelectedCustomGeneral.Name);
        presenter.DeleteCustomGeneral();
        Assert.False(app.Find<Button>("cmbStart").Enabled);
        Assert.False(app.Find<Button>("cmbDelete").Enabled);
    }

    [Fact]
    public void ClosingTheWindowSavesTheCustomSettingsForTheNextStart()
    {
        // Closing the form writes the custom file; the restarted App keeps that file instead of
        // deleting it.
        using (var app = new App())
        {
            app.Find<TabControl>("tabMain").SelectedIndex = 1;
            App.Pump();
            var presenter = App.PresenterOf<GeneralSkillPresenter>(app.All<GeneralSkillControl>().Single());
            presenter.CreateCustomGeneral();
            ((IGeneralSkillView)app.All<GeneralSkillControl>().Single()).CustomGeneralName = "Zora";
            presenter.SwitchGeneralTypeUp();
            App.PresenterOf<SkillPresenter>(app.All<SkillControl>().ElementAt(2)).IncreaseLevel();
            ((IUnitGroupView)app.Group(Team.Enemy)).SelectedAdventure = app.Configuration.Adventures["Raeuberlager"];
            app.Form.Close();
        }

        using var restarted = new App(keepCustomConfiguration: true);

        var zora = restarted.Configuration.CustomGenerals.Single(g => g.Name == "Zora");
        // Up from General gave Veteran, and the third skill, raised once, is FirstAid at level 1.
        Assert.Equal("Veteran", zora.GeneralType);
        Assert.Equal(1, zora.Skills["FirstAid"].Level);
        Assert.Equal("Räuberlager", ((IUnitGroupView)restarted.Group(Team.Enemy)).SelectedAdventure.DisplayName);
    }

    [Fact]
    public void BuffsAreAddedUpToNineRemovedAndSetByTheAdventure()
    {
        using var app = new App();
        IEnumerable<BuffControl> placed() => app.All<BuffControl>();

        var buffList = app.Find<ComboBox>("cbxBuff");
        app.Presenter.AddBuff(app.Configuration.Buffs[0]);
        Assert.Equal("Essen: Fisch", ((Buff)buffList.SelectedValue!).DisplayName);
        // Ten buffs are offered in all, but only nine are placed.
        foreach (var buff in app.Configuration.Buffs.Skip(1).Take(9))
            app.Presenter.AddBuff(buff);
        Assert.Equal(9, placed().Count());
        // Removing a buff changes the combo box's bound list, after which the box still has to
        // show a selection.
        App.PresenterOf<BuffPresenter>(placed().First()).RemoveBuff();
        Assert.Equal(8, placed().Count());
        Assert.Equal("Segen: Donnersegen", ((Buff)buffList.SelectedValue!).DisplayName);

        ((IUnitGroupView)app.Group(Team.Enemy)).SelectedAdventure = app.Configuration.Adventures["Raeuberlager"];
        // Selecting an adventure replaces the placed buffs with the adventure's own and reports
        // this in the status strip.
        App.Pump();
        Assert.Equal(["Bread", "HealingPotion"], placed().Select(b => App.PresenterOf<BuffPresenter>(b).Buff.BuffType));
        Assert.Equal("Förderungen des Abenteuers aktiviert", app.Find<StatusStrip>("sStripStatus").Items["sStripMessage"]!.Text);
    }

    [Fact]
    public void AnAdventureWithManyUnitsIsShownInPages()
    {
        using var app = new App();
        ((IUnitGroupView)app.Group(Team.Enemy)).SelectedAdventure = app.Configuration.Adventures["Raeuberburg"];
        // Eighteen enemy units at fifteen per page make two pages, and page 2 shows the last
        // three.
        App.Pump();
        var units = app.Units(Team.Enemy).ToList();
        Assert.Equal(18, units.Count);
        Assert.Equal(15, units.Count(u => u.Visible));

        var pageButtons = App.All(app.Group(Team.Enemy)).OfType<Button>().ToList();
        Assert.Equal(["1", "2"], pageButtons.Select(b => b.Text));
        pageButtons[1].PerformClick();
        Assert.Equal(["Spion", "Torwächter", "Räuberhauptmann"], units.Where(u => u.Visible).Select(u => u.Controls["lblUnit"]!.Text));
    }

    [Fact]
    public void CountShortcutsFillClearAndResetCounts()
    {
        using var app = new App();
        var rekrut = App.PresenterOf<UnitPresenter>(app.Unit("Rekrut"));
        App.Count(app.Unit("Soldat"), 50);
        // Typing into the numeric box's text box updates the presenter and the enemy total in the
        // box title.
        app.Unit("Plünderer").Controls["nudUnit"]!.Controls.OfType<TextBox>().Single().Text = "5";
        Assert.Equal(5, App.PresenterOf<UnitPresenter>(app.Unit("Plünderer")).UnitCount);
        Assert.EndsWith("(5)", app.Group(Team.Enemy).Controls["boxUnits"]!.Text);

        // With 50 soldiers, the 200 cap leaves room for 150 recruits; with 5 plunderers, it leaves
        // room for 195 watchdogs.
        rekrut.MaximizeUnitNumber();
        Assert.Equal(150, rekrut.UnitCount);
        rekrut.MinimizeUnitNumber();
        Assert.Equal(0, rekrut.UnitCount);
        App.PresenterOf<UnitPresenter>(app.Unit("Wachhund")).MaximizeUnitNumber();
        Assert.Equal(195, ((IUnitView)app.Unit("Wachhund")).UnitCount);

        // Resetting the enemy group leaves the player's soldiers at 50; resetting the player group
        // also clears check marks.
        app.PresenterOf<UnitGroupPresenter>(Team.Enemy).ResetUnitCounts();
        Assert.Equal(0, ((IUnitView)app.Unit("Wachhund")).UnitCount);
        Assert.Equal(50, ((IUnitView)app.Unit("Soldat")).UnitCount);
        app.Presenter.SwitchSimulationMode();
        ((IUnitView)app.Unit("Soldat")).IsChecked = true;
        app.PresenterOf<UnitGroupPresenter>(Team.Player).ResetUnitCounts();
        Assert.False(((IUnitView)app.Unit("Soldat")).IsChecked);

        // Passes range from 1 to 100000.
        app.Presenter.SetPassesToMaximum();
        Assert.Equal(100000, ((IMainView)app.Form).Passes);
        app.Presenter.SetPassesToMinimum();
        Assert.Equal(1, ((IMainView)app.Form).Passes);
    }

    [Fact]
    public void ToolTipsNameAbilitiesAndTraitsWrappedToLines()
    {
        using var app = new App();
        var configuration = app.Configuration;

        var watchdog = configuration.Units["Watchdog"].GetToolTipText();
        var surgeon = configuration.Generals["FieldSurgeon"].GetToolTipText();

        Assert.Contains("Initiative: Erstschlag", watchdog);
        Assert.Contains("Fähigkeiten: Greift die schwächste Einheit an", watchdog);
        Assert.Contains("Wundarzt", surgeon);
        // Tooltips of units, generals, skills and buffs are wrapped so that no line is longer than
        // 60 characters, not counting the line ending.
        var lines = new[] { watchdog, surgeon, configuration.Skills["FirstAid"].ToolTipText, configuration.Buffs["HealingPotion"].ToolTipText }
            .SelectMany(t => t.Split('\n'));
        Assert.All(lines, l => Assert.InRange(l.TrimEnd('\r').Length, 0, 60));
        Assert.True(surgeon.Split('\n').Length > 7);
    }
}
