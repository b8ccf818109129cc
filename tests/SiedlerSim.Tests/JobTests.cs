using SiedlerSim.Common;
using SiedlerSim.Controls;
using Xunit;

namespace SiedlerSim.Tests;

public class JobTests
{
    [Fact]
    public void CustomGeneralsAreCreatedRenamedSkilledAndDeleted()
    {
        using var app = new App();
        app.Find<TabControl>("tabMain").SelectedIndex = 1;
        App.Pump();
        var generalSkill = app.All<GeneralSkillControl>().Single();
        var presenter = App.PresenterOf<GeneralSkillPresenter>(generalSkill);
        var playerGroup = app.All<UnitGroupControl>().First();

        presenter.CreateCustomGeneral();
        foreach (var name in new[] { "", "A", "An", "Ann", "Anna" })
        {
            ((IGeneralSkillView)generalSkill).CustomGeneralName = name;
            App.Pump();
            Assert.Equal(name, ((IUnitGroupView)playerGroup).SelectedCustomGeneral?.Name);
        }
        presenter.SwitchGeneralTypeUp();
        App.Pump();
        app.Find<TabControl>("tabMain").SelectedIndex = 0;
        App.Pump();

        Assert.Equal("Anna", ((IGeneralSkillView)generalSkill).SelectedCustomGeneral.Name);
        Assert.Equal("Anna", ((IUnitGroupView)playerGroup).SelectedCustomGeneral?.Name);
    }
}
