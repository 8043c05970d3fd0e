/*
 * Each test enters a level through Play.Level, which presses start, picks the level and waits 1.1
 * seconds, then types its own commands and reads what was printed. Shown gives one entry per show
 * of a name, in script order, so an index such as wheel[1] means that object's second show. Field
 * and Vector parse numbers from those entries. Passing a platform switches the level from a
 * spawned prefab to the one in the scene.
 */
using Xunit;
using static Play;

// The driving screen (UI_Game): set-up, pedals, gear, steering wheel and keyboard, lights, engine sound, view, pause.
public class DrivingTests
{
    [Fact]
    public void OnAndroidTheLevelPrefabIsSpawnedAndTheScreenSetUp()
    {
        // The (Clone) suffix proves the level was spawned from a prefab; the desktop test looks
        // for plain Level1 instead.
        string o = Level(2, "show Level2(Clone)/show gas/show brake/show bar/show progressBar/show p_img/prefs/");
        Assert.Single(Shown(o, "Level2(Clone)"));
        // Alpha 0.60 is the pedal's look while not pressed; with gas held the next test expects
        // 1.00.
        Assert.Contains("color=RGBA(1.00, 1.00, 1.00, 0.60)", Shown(o, "gas")[0]);
        Assert.Contains("color=RGBA(1.00, 1.00, 1.00, 0.60)", Shown(o, "brake")[0]);
        // This is matched as one block, so the scene load, the ad request and the game music must
        // print in this order with nothing between them.
        Assert.Contains("scene Game\nShowInterstisialAdmob\nad stand-in: no interstitial shown\nplay GameBgm\n", o);
        Assert.Contains("bar inactive", o);
        Assert.Contains("progressBar inactive", o);
        Assert.Contains("p_img inactive", o);
        // On this path prefs prints level first and showAd last; the desktop run ends right after
        // level=1, with no showAd.
        Assert.Contains("prefs level=1, showAd=1\n", o);
    }

    [Fact]
    public void OnADesktopTheLevelInTheSceneIsUsedAndTheAxisSteers()
    {
        // The axis command feeds Horizontal; with it at -0.5 the front-right wheel reads -15
        // degrees.
        string o = Level(1, "show Level1/axis Horizontal -0.5/gas down/show wfr/show leftLight/prefs/", "WindowsPlayer");
        Assert.Single(Shown(o, "Level1"));
        Assert.Equal(-15, Field(Shown(o, "wfr")[0], "steerAngle"));
        Assert.Contains("enabled=True", Shown(o, "leftLight")[0]);
        Assert.Contains("prefs level=1\n", o);
    }

    [Fact]
    public void GasDrivesInTheToggledGearHoldsTheWheelAndRunsTheEngineSound()
    {
        // The gas is held for 2.5 seconds during a 100-pixel drag, released before a second drag,
        // then the gear is toggled with PressTierodBtn and gas is pulsed through the button
        // messages.
        string o = Level(1, "gas down/wait 2.5/show wfl/show gas/show Car/press OnTouchDown/pointer down 100 100/pointer move 200 100/show pan/"
            + "gas up/show wfl/show wbl/pointer move 300 100/show pan/wait 2.5/show Car/press PressTierodBtn/press OnGasDown/show wfr/press OnGasUp/show wfr/");
        string[] wheel = Shown(o, "wfl"), car = Shown(o, "Car"), pan = Shown(o, "pan");
        Assert.Equal(300, Field(wheel[0], "motorTorque"));
        Assert.Equal(0, Field(wheel[0], "brakeTorque"));
        Assert.Contains("color=RGBA(1.00, 1.00, 1.00, 1.00)", Shown(o, "gas")[0]);
        Assert.True(Field(car[0], "pitch") >= 0.95f && Field(car[0], "volume") >= 1);
        // pan[0] stays at 0 because gas was held during the drag, while pan[1], after the next
        // move with gas up, reads -50.
        Assert.Equal(0, Field(pan[0], "angle"));
        Assert.Equal(0, Field(wheel[1], "motorTorque"));
        // 10 on a rear wheel is the torque left when gas is released; the brake test expects the
        // same 10 after brake up.
        Assert.Equal(10, Field(Shown(o, "wbl")[0], "brakeTorque"));
        Assert.Equal(-50, Field(pan[1], "angle"));
        Assert.Contains("play engine", o);
        Assert.Contains("stop engine", o);
        Assert.Contains("isPlaying=False", car[1]);
        Assert.Contains("play huanDang", o);
        // After the gear toggle the same press gives -300, the forward 300 reversed, and releasing
        // gas returns it to 0.
        Assert.Equal(-300, Field(Shown(o, "wfr")[0], "motorTorque"));
        Assert.Equal(0, Field(Shown(o, "wfr")[1], "motorTorque"));
    }

    [Fact]
    public void BrakeHoldsTheWheelsAndLightsTheBrakeLights()
    {
        string o = Level(1, "brake down/show wfl/show rightLight/brake up/show wfl/show rightLight/");
        Assert.Equal(100, Field(Shown(o, "wfl")[0], "brakeTorque"));
        Assert.Contains("enabled=True", Shown(o, "rightLight")[0]);
        Assert.Equal(10, Field(Shown(o, "wfl")[1], "brakeTorque"));
        Assert.Contains("enabled=False", Shown(o, "rightLight")[1]);
    }

    [Fact]
    public void TheTouchedWheelSteersWithinItsRangeAndDrivingForwardShowsTheTurnLight()
    {
        // The drag starts at x=100; 30 pixels right gives pan -15, then x=1000 and x=0 push the
        // wheel to both ends.
        string o = Level(1, "press OnTouchDown/pointer down 100 100/pointer move 130 100/wait 0.1/show pan/show wfr/pointer move 1000 100/"
            + "press OnGasDown/show pan/show rightLight/pointer move 0 100/wait 0.1/show wfl/show leftLight/pointer up 0 100/press OnTouchUp/"
            + "pointer move 500 100/show pan/");
        string[] pan = Shown(o, "pan");
        Assert.Equal(-15, Field(pan[0], "angle"));
        Assert.Equal(5, Field(Shown(o, "wfr")[0], "steerAngle"), 3);
        // A 900-pixel jump still reads -90, so the pan is clamped; pan[2] keeps +90 because moves
        // after touch up are ignored.
        Assert.Equal(-90, Field(pan[1], "angle"));
        Assert.Contains("enabled=True", Shown(o, "rightLight")[0]);
        Assert.Equal(-30, Field(Shown(o, "wfl")[0], "steerAngle"), 3);
        Assert.Contains("enabled=True", Shown(o, "leftLight")[0]);
        Assert.Equal(90, Field(pan[2], "angle"));
    }

    [Fact]
    public void ViewSwitchesBetweenTheAnchorsAndPauseOpensItsPanelAndHoldsTheWheel()
    {
        string o = Level(1, "press PressChangeViewBtn/show Main Camera/show Camera3/press PressChangeViewBtn/show Main Camera/"
            + "press PressPauseBtn/show UI_Pause(Clone)/press OnTouchDown/pointer down 100 100/pointer move 200 100/show pan/");
        string[] camera = Shown(o, "Main Camera");
        Assert.Contains("target=Camera3", camera[0]);
        // The camera sits exactly on Camera3's position, not just aimed at it.
        Assert.Equal(Vector(Shown(o, "Camera3")[0], "position"), Vector(camera[0], "position"));
        Assert.Contains("target=Camera2", camera[1]);
        Assert.Single(Shown(o, "UI_Pause(Clone)"));
        // Once paused, a 100-pixel drag leaves the wheel at 0.
        Assert.Equal(0, Field(Shown(o, "pan")[0], "angle"));
    }
}
