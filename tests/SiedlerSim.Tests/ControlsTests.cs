/*
 * Checks how the unit presenters cap counts on a live main window, for the player's general skill
 * and for the enemy total.
 */
using SiedlerSim.Common;
using SiedlerSim.Controls;
using Xunit;

namespace SiedlerSim.Tests;

public class ControlsTests
{
    [Fact]
    public void UnitCapsFollowTheGeneralWithGarrisonAnnexOrTheNextHundredEnemies()
    {
        using var app = new App();
        app.Configuration.CustomGenerals[0].Skills.Add(new CustomGeneralSkill { SkillType = "GarrisonAnnex", Level = 2 });
        UnitPresenter Presenter(string name) => App.PresenterOf<UnitPresenter>(app.Unit(name));

        // GarrisonAnnex level 2 lifts the player cap to 210, where the skill-less start allows 200
        // (see CountShortcutsFillClearAndResetCounts); 210 recruits plus 100 soldiers then leave 0
        // for Reiter.
        Presenter("Rekrut").MaximizeUnitNumber();
        Assert.Equal(210, Presenter("Rekrut").UnitCount);
        App.Count(app.Unit("Soldat"), 100);
        Presenter("Reiter").MaximizeUnitNumber();
        Assert.Equal(0, Presenter("Reiter").UnitCount);

        // From 200 enemies on, the cap is the next hundred above the sum: 250 gives 300, 300 gives 400.
        App.Count(app.Unit("Plünderer"), 250);
        Presenter("Schläger").MaximizeUnitNumber();
        Assert.Equal(50, Presenter("Schläger").UnitCount);
        Presenter("Wachhund").MaximizeUnitNumber();
        Assert.Equal(100, Presenter("Wachhund").UnitCount);
    }
}
