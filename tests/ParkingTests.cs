/*
 * Each test enters a level, moves the car with place (x, y, z and an optional yaw) and reads the
 * game manager, progress bar, clock and panels. The level 2 bay sits at z=22, so z=22 with yaw 0
 * is an aligned park, and the yaw decides the stars and the bar's fill. The clock reads about 50
 * ten seconds in and runs out between 59.5 and 60.5 seconds, which the lose tests time against.
 * Counts of lines such as win and play win check that the win path runs only once.
 */
using Xunit;
using static Play;

// The bay (TrueParkingSpace, StopCube), stars and win; the clock (GameTime) and the lose panel. The host's place
// command stands in for the physics that drives the car.
public class ParkingTests
{
    [Fact]
    public void TheBayIsSetUpAndItsMarkerShowsWithinTenUnits()
    {
        // z=12.5 is 9.5 units from the bay and turns p_img active; z=11.5 is 10.5 away and p_bg
        // stays inactive.
        string o = Level(2, "show bay/show cube1/show heavyTruck_0313/show p_bg/place Car 0 0 12.5/show p_img/place Car 0 0 11.5/show p_bg/");
        string[] marker = Shown(o, "p_bg");
        Assert.Equal(new[] { 0f, 0.1f, 22 }, Vector(Shown(o, "bay")[0], "position"));
        Assert.Contains("Renderer: enabled=False", Shown(o, "cube1")[0]);
        Assert.Equal(new[] { 1.1f, 0.85f, 1.1f }, Vector(Shown(o, "heavyTruck_0313")[0], "scale"));
        Assert.Contains("p_bg inactive", marker[0]);
        Assert.Contains("p_img active", Shown(o, "p_img")[0]);
        Assert.Contains("p_bg inactive", marker[1]);
    }

    [Fact]
    public void AnAlignedCarGetsThreeStarsUnloadsAndWinsOnce()
    {
        // At 1.5 s the bar is partly full and the cube's timer reads about 1.5; by 5.5 s the round
        // is won. Later gas, the view button and the clock are then checked to do nothing.
        string o = Level(2, "place Car 0 0 22 0/wait 1.5/show progressBar/show cube1/wait 4/show MyGameManager/show progressBar/show gameTime/"
            + "gas down/show wfl/press PressChangeViewBtn/show Main Camera/wait 2/show gameTime/show bin/wait 9/show UI_Win(Clone)/wait 3/");
        string[] bar = Shown(o, "progressBar"), clock = Shown(o, "gameTime");
        Assert.InRange(Field(bar[0], "fillAmount"), 0.1f, 0.3f);
        Assert.InRange(Field(Shown(o, "cube1")[0], "time"), 1.4f, 1.5f);
        Assert.Contains("isWin=True, isLose=False, curLevelGainStarNum=3, SliderTouchIsActive=False, IsComputeTime=False", Shown(o, "MyGameManager")[0]);
        Assert.Contains("progressBar inactive", bar[1]);
        Assert.Equal(0, Field(Shown(o, "wfl")[0], "motorTorque"));
        Assert.Contains("target=Camera2", Shown(o, "Main Camera")[0]);
        Assert.Equal(Field(clock[0], "time"), Field(clock[1], "time"));
        // An x euler above 300 is a negative tilt wrapped into 0 to 360, meaning the bin has
        // tipped.
        Assert.True(Vector(Shown(o, "bin")[0], "euler")[0] > 300);
        // The win line prints once although the car stays in the bay for another 14 seconds.
        Assert.Equal(1, Count(o, "win"));
        Assert.Contains("stop GameBgm", o);
        Assert.Single(Shown(o, "UI_Win(Clone)"));
        Assert.Equal(1, Count(o, "play win"));
    }

    [Fact]
    public void StarsFollowTheAngleOnEitherSideFarOffGivesNoWinAndLeavingDrainsTheBar()
    {
        // The yaws 30, -30, ±15, ±8 and -3 line up with the stars array below, so each band is
        // tried on both sides.
        string o = Level(2, "place Car 0 0 22 30/wait 5/show MyGameManager/show progressBar/place Car 0 0 22 -30/wait 2/show MyGameManager/"
            + "place Car 0 0 22 -15/show MyGameManager/place Car 0 0 22 15/show MyGameManager/place Car 0 0 22 -8/show MyGameManager/"
            + "place Car 0 0 22 8/show MyGameManager/place Car 0 0 22 -3/show MyGameManager/"
            + "place Car 0 0 0 0/show progressBar/wait 0.2/show progressBar/wait 0.5/show progressBar/");
        string[] state = Shown(o, "MyGameManager"), bar = Shown(o, "progressBar");
        int[] stars = { 0, 0, 1, 1, 2, 2, 3 };
        for (int i = 0; i < stars.Length; i++) Assert.Equal(stars[i], Field(state[i], "curLevelGainStarNum"));
        // At 30 degrees the five-second hold that wins when aligned gives no win.
        Assert.Contains("isWin=False", state[1]);
        // Worked numbers: (180 - 30) / 160 = 0.9375, and after 5 seconds at 30 degrees the bar
        // should read 0.9375 - 0.3 = 0.6375.
        Assert.Equal((180 - 30) / 160f - 0.3f, Field(bar[0], "fillAmount"), 0.005f);
        // Moving the car to z=0 drains about 0.2 over 0.2 s, and by 0.7 s the bar is hidden.
        Assert.Equal(0.2f, Field(bar[1], "fillAmount") - Field(bar[2], "fillAmount"), 0.03f);
        Assert.Contains("progressBar inactive", bar[3]);
    }

    [Fact]
    public void TheClockCountsDownAndAtZeroTheRoundIsLost()
    {
        // The lose is bracketed: not lost 59.5 s in, lost at 60.5 s with time scale 0.
        string o = Level(3, "wait 10/show gameTime/wait 49.5/show MyGameManager/wait 1/show MyGameManager/show UI_Lose(Clone)/");
        string[] state = Shown(o, "MyGameManager");
        Assert.Equal(50, Field(Shown(o, "gameTime")[0], "time"), 0.2f);
        Assert.Contains("isLose=False", state[0]);
        Assert.Matches("isLose=True.*time scale 0$", state[1]);
        Assert.Equal(new[] { 0f, 100, -6 }, Vector(Shown(o, "UI_Lose(Clone)")[0], "position"));
        // Two ad requests: one on entering the game and one more by the lose.
        Assert.Equal(2, Count(o, "ad stand-in: no interstitial shown"));
    }

    [Fact]
    public void AWinDueAfterTheLoseIsRefused()
    {
        // The car is parked so late that the park would finish only after the clock has reached
        // zero.
        string o = Level(2, "wait 54.92/place Car 0 0 22 0/wait 8/show MyGameManager/");
        Assert.Contains("isWin=False, isLose=True", Shown(o, "MyGameManager")[0]);
        Assert.Equal(0, Count(o, "win"));
    }

    [Fact]
    public void TheLosePanelRestartsSelectsALevelOrGoesToTheMenuOnce()
    {
        // A semicolon keeps both presses on one input line, and Count then expects each button's
        // line only once.
        string o = Level(5, "wait 61/press PressFbBtn/press PressTtBtn/press PressMoreGamesBtn/press PressRemoveAdsBtn/"
            + "press PressReStartBtn; press PressReStartBtn; show UI_Lose(Clone)/wait 1.1/show Level5(Clone)/"
            + "wait 61/press PressSelectLevelBtn; press PressSelectLevelBtn/wait 1.1/press PressLevelBtn 6/wait 1.1/"
            + "wait 61/press PressMainmenuBtn; show UI_Lose(Clone)/wait 1.1/");
        Assert.Contains("open https://www.facebook.com/\nopen https://twitter.com/\nopen https://play.google.com/store/apps\n"
            + "billing stand-in: removeads not paid\n", o);
        Assert.Equal(1, Count(o, "PressReStartBtn"));
        Assert.Equal(1, Count(o, "PressSelectLevelBtn"));
        // Every lose panel shown after a press keeps its collider center at 0, 0, -2.
        Assert.All(Shown(o, "UI_Lose(Clone)"), panel => Assert.Equal(new[] { 0f, 0, -2 }, Vector(panel, "center=")));
        Assert.Single(Shown(o, "Level5(Clone)"));
        // Restart, level select and main menu each pass through Loading, and level 6 is entered
        // from the selection.
        Assert.Equal("Conver LevelSelect Loading Game Loading Game Loading LevelSelect Loading Game Loading Conver", Scenes(o));
    }
}
