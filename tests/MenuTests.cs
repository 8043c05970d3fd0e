/*
 * Each test starts on the main menu through Play.Run, and Scenes lists every scene load in order,
 * which most assertions compare. Links and Opened are shared by the menu and level select tests:
 * four button presses and the exact output those presses must produce.
 */
using Xunit;
using static Play;

// The main menu, help, level select and loading screens.
public class MenuTests
{
    /// <summary>
    /// The removeads purchase reports not paid, so the prefs line after it still holds only
    /// level=1.
    /// </summary>
    const string Links = "press PressFbBtn/press PressTtBtn/press PressMoreGamesBtn/press PressRemoveAdsBtn/prefs/";
    const string Opened = "open https://www.facebook.com/\nopen https://twitter.com/\nopen https://play.google.com/store/apps\n"
        + "billing stand-in: removeads not paid\nprefs level=1\n";

    [Fact]
    public void MainMenuStartsClosedTweensItsSettingsAndLinks()
    {
        // The settings panel is shown before opening, 0.1 s into the open, 0.4 s in, and 0.4 s
        // after closing, so the four scales trace the tween out and back.
        string o = Run("show uiSet/prefs/press PressSetBtn/wait 0.1/show uiSet/wait 0.3/show uiSet/press PressSetBtn/wait 0.4/show uiSet/"
            + Links + "press PressHelpBtn/press CloseBtn/press PressStartBtn/");
        string[] panel = Shown(o, "uiSet");
        // One MainmenuBgm play over the whole run means coming back from help does not restart the
        // tune.
        Assert.Equal(1, Count(o, "play MainmenuBgm"));
        Assert.Equal(new[] { 0f, 1, 1 }, Vector(panel[0], "scale"));
        // A mid-tween x scale between 0.2 and 0.6 shows the panel opens gradually rather than at
        // once.
        Assert.InRange(Vector(panel[1], "scale")[0], 0.2f, 0.6f);
        Assert.Equal(new[] { 1f, 1, 1 }, Vector(panel[2], "scale"));
        Assert.Equal(new[] { 0f, 1, 1 }, Vector(panel[3], "scale"));
        Assert.Contains(Opened, o);
        Assert.Equal("Conver Help Conver LevelSelect", Scenes(o));
    }

    [Fact]
    public void HelpKeepsTheTuneWithItsColliderOffAndClosesToTheMenu()
    {
        string o = Run("press PressHelpBtn/show UI_Help/press PressMoreGamesBtn/press CloseBtn/");
        Assert.Equal(1, Count(o, "play MainmenuBgm"));
        Assert.Contains("isTrigger=False, enabled=False", Shown(o, "UI_Help")[0]);
        Assert.Contains("open https://play.google.com/store/apps", o);
        Assert.Equal("Conver Help Conver", Scenes(o));
    }

    [Fact]
    public void LevelSelectGoesBackOrThroughLoadingIntoThePressedLevel()
    {
        // Back returns to Conver; PressLevelBtn 3 goes through Loading, and after 1.1 s the game
        // has spawned Level3.
        string o = Run("press PressStartBtn/" + Links + "press PressBackBtn/press PressStartBtn/press PressLevelBtn 3/show MyGameManager/wait 1.1/show Level3(Clone)/");
        Assert.Contains(Opened, o);
        Assert.Equal("Conver LevelSelect Conver LevelSelect Loading Game", Scenes(o));
        Assert.Contains("curLevel=3,", Shown(o, "MyGameManager")[0]);
        Assert.Single(Shown(o, "Level3(Clone)"));
    }

    [Fact]
    public void LoadingRestoresTimeResetsTheRoundCyclesDotsAndLoadsAfterASecond()
    {
        // wait 61 runs the clock out so the lose panel's restart leads to Loading; the dots are
        // read at 0 s and 0.5 s, the level at 0.9 s and then at 1.1 s, either side of the
        // one-second load.
        string o = Level(4, "wait 61/press PressReStartBtn/show MyGameManager/show dot1/wait 0.5/show dot1/show dot2/wait 0.4/show Level4(Clone)/wait 0.2/show Level4(Clone)/");
        Assert.Matches("isLose=False,.*IsComputeTime=True,.*time scale 1$", Shown(o, "MyGameManager")[0]);
        Assert.Equal(new[] { 0f, 0, 0 }, Vector(Shown(o, "dot1")[0], "scale"));
        Assert.Equal(new[] { 1f, 1, 1 }, Vector(Shown(o, "dot1")[1], "scale"));
        Assert.Equal(new[] { 0f, 0, 0 }, Vector(Shown(o, "dot2")[0], "scale"));
        // At 0.9 s the game scene has not loaded, so the show is refused with this line.
        Assert.Contains("not on this screen: show Level4(Clone)", o);
        Assert.Single(Shown(o, "Level4(Clone)"));
    }
}
