/*
 * Drives the parking game end to end by passing text commands, one line each, to Host.Run and then
 * reading the engine's static state: the PlayerLoop object list, the entries PlayerLoop.drawn
 * keeps for on-screen draws, PlayerPrefs and the game's static flags. Run joins what each command
 * prints, such as scene loads and opened links, so asserts can check them. Because that state
 * outlives a test, the constructor clears it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scenes through the example's host, as a user types commands.
public class GameTests
{
    static readonly Color green = new Color(0, 1, 0, 1);

    /// <summary>
    /// xUnit makes a new instance per test, so this runs before each one and clears saved prefs, a
    /// muted sound flag and fingers still down.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Menu.soundState = true;
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// An empty result means no command printed anything, which the tests use to show that a click
    /// did nothing.
    /// </summary>
    static string Run(params string[] lines) => string.Concat(lines.Select(Host.Run));
    /// <summary>
    /// First fails the test when no object has the name; with clones sharing a name it takes the
    /// earliest, so item checks use Last.
    /// </summary>
    static GameObject Named(string name) => PlayerLoop.objects.First(g => g.name == name);
    static T Get<T>(string name) where T : Component => Named(name).GetComponent<T>();
    static bool Drew(string text) => PlayerLoop.drawn.Any(d => d.Contains(text));

    // Level 1's spot is at 10,22 turned 90, and its limit is 50 s.
    static void FinishLevelOne(float seconds)
    {
        // Puts the car on the spot before one frame of the given length, so that length decides
        // the result.
        Run("scene 1", "frame", "set Car Transform position 10,0,22", "frame 1 " + seconds);
    }

    [Fact]
    public void StartScreenStoresLimitsOpensStorePagesAndQuits()
    {
        // The start screen's first frame saves each level's limit, 50 under key "1" and 150 under
        // "40"; Escape here quits.
        string output = Run("scene 0", "frame", "click 350 430", "frame", "click 450 430", "frame", "key Escape", "frame");
        Assert.Equal(50, PlayerPrefs.GetInt("1"));
        Assert.Equal(150, PlayerPrefs.GetInt("40"));
        Assert.Contains("open market://details?id=com.example.busparking3d\n", output);
        Assert.Contains("open market://details?id=com.example.carparking3dsports\n", output);
        Assert.Contains("quit\n", output);
    }

    [Fact]
    public void RatePromptYesStoresAndOpensStorePage()
    {
        string output = Run("scene 0", "frame", "click 450 240", "frame", "frame");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.Contains("open market://details?id=com.example.carparking3d\n", output);
        Assert.False(Drew("\"Yes\""));
    }

    [Fact]
    public void RateHidesForThisRunOnlyAndNoHidesForGood()
    {
        // 400,170 closes the prompt without saving, so a reload shows it again; No at 300,240
        // saves rate 1 as Yes does.
        Run("scene 0", "frame", "click 400 170", "frame", "frame");
        Assert.False(Drew("\"Rate\""));
        Run("scene 0", "frame");
        Assert.True(Drew("\"Rate\""));
        Run("click 300 240", "frame", "scene 0", "frame");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.False(Drew("\"Rate\""));
    }

    [Fact]
    public void LevelSelectDrawsEachStateAndLoadsOnlyOpenLevels()
    {
        // Levels 2 to 4 are saved with 1 to 3 stars; unset level 1 gets 4, drawn as gsOpen, while
        // unset level 5 draws gsLocked. The ",137 " filter picks the first row's tiles by rect.
        Run("pref 2d 1", "pref 3d 2", "pref 4d 3", "scene 0", "frame");
        Assert.Equal(4, PlayerPrefs.GetInt("1d"));
        Assert.Equal(new[] { "gsOpen", "gs1Star", "gs2Star", "gs3Star", "gsLocked" }, PlayerLoop.drawn.Where(d => d.Contains(",137 ")).Take(5).Select(d => d.Split(' ').Last()));
        // The locked fifth tile prints nothing and the fourth loads scene 4; 60,95 and Escape both
        // return to the menu.
        Assert.Equal("", Run("click 370 167", "frame"));
        Assert.Equal("scene 4 Level 4\n", Run("click 300 167", "frame"));
        Run("scene 0", "frame");
        Assert.Equal("scene 0 Menu\n", Run("click 60 95", "frame"));
        Assert.EndsWith("scene 0 Menu\n", Run("key Escape", "frame"));
    }

    [Fact]
    public void CarMenuAppliesSavedChoicesAndHandlesItsButtons()
    {
        // Saved choices apply on the first frame: colour 2 puts black in material slot 1, swatch
        // ImageC2 widens to 66, and skipCount resets.
        Run("pref SetDefaultColor 1", "pref CarColorSelected 2", "pref skipCount 3", "scene 0", "frame");
        Assert.Equal("black", Get<Renderer>("doorRight").materials[1].name);
        Assert.Equal(66, Get<RectTransform>("ImageC2").sizeDelta.x);
        Assert.Equal(0, PlayerPrefs.GetInt("skipCount"));
        Run("send FGMenu CarColorSettings 3");
        Assert.Equal("white", Get<Renderer>("body").materials[1].name);
        Assert.Equal(40, Get<RectTransform>("ImageC2").sizeDelta.x);
        // The handler reads the slider, not an argument, so the slider is set first; 0.5 shows as
        // ".5".
        Run("set sliderSensitivity Slider value 0.5", "send FGMenu ChangeGyroSensitivity");
        Assert.Equal(0.5f, RCC_Settings.Instance.gyroSensitivity);
        Assert.Equal(".5", Get<Text>("textSliderSensitivityRate").text);
        Run("send FGMenu OpenClosePanelOptions");
        Assert.True(Named("panelOptions").activeSelf && !Named("panelMain").activeSelf);
        Assert.Equal("open market://other\n", Run("send FGMenu ButtonOtherGame market://other"));
        Run("pref currentLevel0 6");
        Assert.Equal("scene 1 Level 1\n", Run("send FGMenu StartGame 0"));
        Assert.Equal(6, StaticVariables.currentLevel);
    }

    [Fact]
    public void CarMenuShowsWorldProgressAndTheLockedWorld()
    {
        Run("pref currentLevel0 4", "scene 0", "frame");
        Assert.Equal("LEVEL 5/30", Get<Text>("levelText0").text);
        Assert.Equal(5f / 30f, Get<Slider>("progressSlider0").value);
        Assert.False(Named("lockedIcon0").activeSelf);
        Assert.True(Named("lockedIcon1").activeSelf);
        Assert.Equal("COMPLETE 30 LEVEL", Get<Text>("levelText1").text);
    }

    [Fact]
    public void CarMenuHighlightsOneControlModeAndSteerSide()
    {
        Run("pref Control 0", "pref steerPosition 1", "scene 0", "frame");
        Assert.Equal(green, Get<Image>("imageSensor").color);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(green, Get<Image>("imageSteerRight").color);
        Assert.Equal(Color.gray, Get<Image>("imageSteerLeft").color);
        Run("send FGMenu CarControlSettings 1", "send FGMenu SteerPositionSettings 2");
        Assert.Equal(new[] { Color.gray, green, Color.gray }, new[] { "imageSensor", "imageButton", "imageSteer" }.Select(n => Get<Image>(n).color));
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering || RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(Color.gray, Get<Image>("imageSteerRight").color);
        Run("send FGMenu CarControlSettings 2", "scene 0", "frame");
        Assert.Equal(green, Get<Image>("imageSteer").color);
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
    }

    [Fact]
    public void LevelBuildPlacesBarriersItemsCarAndSpot()
    {
        // Level 6: 2,2,30,30:5,13,5,13:0,0,0,0-6:20:90-24:16:0-::-16:2:0-20:22:0
        Run("scene 6", "frame");
        // By these asserts the string holds dash-separated sections: barrier xs, zs and turns,
        // three item sections of x:z:turn, the car, the spot; section three adds a barrier at
        // 24,16.
        Assert.Equal(new[] { "2,0,5", "2,0,13", "30,0,5", "30,0,13", "24,0,16" }, PlayerLoop.objects.Where(g => g.name == "Barriar").Select(g => g.transform.position.ToString()));
        Assert.Equal("6,0,20", PlayerLoop.objects.Last(g => g.name == "item1").transform.position.ToString());
        Assert.Equal(90, PlayerLoop.objects.Last(g => g.name == "item1").transform.rotation.eulerAngles.y);
        Assert.Equal("16,0,2", Named("Car").transform.position.ToString());
        Assert.Equal("20,0,22", Named("Area_Finish").transform.position.ToString());
    }

    [Fact]
    public void LevelBuildSkipsEmptyItemSections()
    {
        // Level 1: 2,2,2,30,30,30:5,13,21,5,13,21:0,0,0,0,0,0-::-::-::-16:2:0-10:22:90
        Run("scene 1", "frame");
        Assert.Equal(6, PlayerLoop.objects.Count(g => g.name == "Barriar"));
        Assert.Single(PlayerLoop.objects, g => g.name == "item1");
        Assert.Single(PlayerLoop.objects, g => g.name == "item3");
        Assert.Equal(90, Named("Area_Finish").transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void DrivingTakesGasAndWheelAndEndsOnABarrier()
    {
        // 760,100 is on the gas and 122.5,80 on the steering control; two frames give 30 motor
        // torque and a 15 degree steer angle.
        Run("scene 1", "frame", "touch 760 100 Began", "touch 122.5 80 Began", "frame 2");
        Assert.Equal(30, Get<WheelCollider>("WheelRL").motorTorque);
        Assert.Equal(15, Get<WheelCollider>("WheelFL").steerAngle);
        Run("touch", "frame 2");
        Assert.Equal(0, Get<WheelCollider>("WheelFR").steerAngle);
        Run("send Car OnCollisionEnter Barriar", "frame");
        Assert.True(GameControl.EndGameState);
        Assert.False(GameControl.IsComplete);
        Assert.True(Get<AudioSource>("CrashSound").isPlaying);
        Assert.Equal(60, Get<WheelCollider>("WheelRR").brakeTorque);
    }

    [Fact]
    public void PedalsGearLampsAndPitchFollowTheirRules()
    {
        Run("scene 1", "frame", "frame");
        Assert.Equal(35, Get<WheelCollider>("WheelRL").brakeTorque);
        Assert.Equal(0.45f, Get<AudioSource>("Car").pitch, 3);
        // The brake at 650,40 while moving at 10 raises brake torque from 35 to 100, Lamb2 to 8
        // and pitch from 0.45 to 0.87.
        Run("touch 650 40 Began", "set Car Rigidbody velocity 10,0,0", "frame");
        Assert.Equal(100, Get<WheelCollider>("WheelRL").brakeTorque);
        Assert.Equal(8, Get<Light>("Lamb2").intensity);
        Assert.Equal(0.87f, Get<AudioSource>("Car").pitch, 3);
        // The gear flips once for a held finger, then the gas drives in reverse.
        Run("touch", "touch 757 250 Began", "frame 2", "touch", "touch 760 100 Stationary", "frame");
        Assert.Equal(-30, Get<WheelCollider>("WheelFL").motorTorque);
        Assert.Equal(0, Get<Light>("Lamb1").intensity);
        // A touch above the gas pedal misses it.
        Run("touch", "touch 760 200 Stationary", "frame");
        Assert.Equal(0, Get<WheelCollider>("WheelFL").motorTorque);
    }

    [Fact]
    public void RoundWonSavesStarsAndOpensTheNextLevelInLevelSelect()
    {
        // Two stars from 20.5 s; 363,382 returns to the menu, where level 1 shows gs2Star and
        // level 2 opens.
        Run("scene 0", "frame", "click 120 167", "frame");
        FinishLevelOne(20.5f);
        Assert.True(GameControl.IsComplete);
        Assert.True(Drew("gsStar2"));
        Assert.Equal("scene 0 Menu\n", Run("click 363 382", "frame"));
        Run("frame");
        Assert.True(Drew("\"1\" gs2Star") && Drew("\"2\" gsOpen"));
        Assert.Equal("scene 2 Level 2\n", Run("click 182 167", "frame"));
    }

    [Fact]
    public void StarsUseIntegerThirdsOfTheLimit()
    {
        // With the 50 s limit, integer thirds are 16, giving 50 - 32 = 18 and 50 - 16 = 34; 18.5
        // earns three stars, 34.5 two, 35.5 one.
        FinishLevelOne(18.5f);
        Assert.True(Drew("gsStar3"));
        FinishLevelOne(34.5f);
        Assert.True(Drew("gsStar2"));
        FinishLevelOne(35.5f);
        Assert.True(Drew("gsStar1"));
    }

    [Fact]
    public void ABetterSavedResultIsKept()
    {
        // Two stars from 20.5 s survive a one-star 40.5 s run; three stars from 10.5 s then
        // outlast both worse runs.
        FinishLevelOne(20.5f);
        FinishLevelOne(40.5f);
        Assert.Equal(2, PlayerPrefs.GetInt("1d"));
        FinishLevelOne(10.5f);
        FinishLevelOne(20.5f);
        FinishLevelOne(40.5f);
        Assert.Equal(3, PlayerPrefs.GetInt("1d"));
    }

    [Fact]
    public void ParkingNeedsTheSpotRestAndFourWholeSeconds()
    {
        Run("scene 1", "frame", "set Car Transform position 11.4,0,22", "frame 1 5");
        Assert.False(GameControl.EndGameState);
        Run("set Car Transform position 11.2,0,20.8", "set Car Rigidbody velocity 0,0,1", "frame");
        Assert.False(GameControl.EndGameState);
        Run("set Car Rigidbody velocity 0,0,0.9", "frame");
        Assert.True(GameControl.IsComplete);
        // 3.5 s on the spot falls short; 0.6 more, 4.1 in all, finishes.
        FinishLevelOne(3.5f);
        Assert.False(GameControl.EndGameState);
        Run("frame 1 0.6");
        Assert.True(GameControl.IsComplete);
    }

    [Fact]
    public void RunningOutOfTimeFails()
    {
        Run("scene 1", "frame", "frame 1 50.5");
        Assert.False(GameControl.EndGameState);
        Run("frame 1 1");
        Assert.True(GameControl.EndGameState);
        Assert.True(Drew("\"0\" gsTime") && Drew("\"Try again\""));
        // Parking after the time ran out still fails.
        Run("set Car Transform position 10,0,22", "frame");
        Assert.False(GameControl.IsComplete);
    }

    [Fact]
    public void AnAdShowsEverySecondRound()
    {
        // Each round loads level 1, crashes into a barrier and steps to the end screen.
        string Round() => Run("scene 1", "frame", "send Car OnCollisionEnter Barriar", "frame", "frame");
        // Rounds run, at most three, until one shows an ad, so the asserted pattern starts just
        // after an ad whatever count earlier rounds left.
        for (int i = 0; i < 3 && !Round().Contains("ad shown"); i++)
        {
        }
        Assert.Equal(new[] { false, true, false, true }, Enumerable.Range(0, 4).Select(i => Round().Contains("ad shown")));
    }

    [Fact]
    public void EndScreenButtonsAndSoundToggle()
    {
        // 40,40 toggles sound: the crash sound mutes at once and the engine sound stays muted
        // after a reload.
        Run("scene 1", "frame", "click 40 40", "frame");
        Assert.Equal(0, Get<AudioSource>("CrashSound").volume);
        Run("scene 1", "frame");
        Assert.Equal(0, Get<AudioSource>("Car").volume);
        Run("send Car OnCollisionEnter Barriar", "frame");
        // After a loss 529,382 prints nothing, 446,382 retries and 280,382 goes to the menu; after
        // a win 529,382 loads the next level.
        Assert.Equal("", Run("click 529 382", "frame"));
        Assert.Equal("scene 1 Level 1\n", Run("click 446 382", "frame"));
        Assert.EndsWith("scene 0 Menu\n", Run("frame", "send Car OnCollisionEnter Barriar", "frame", "click 280 382", "frame"));
        FinishLevelOne(5.5f);
        Assert.Equal("scene 2 Level 2\n", Run("click 529 382", "frame"));
        // Escape held for a few frames goes back to the start screen, which stays open.
        string back = Run("frame", "key Escape", "frame 5");
        Assert.EndsWith("scene 0 Menu\n", back);
        Assert.DoesNotContain("quit", back);
    }

    [Fact]
    public void CarFeedbackFollowsBrakesHitsAndTheSpot()
    {
        Run("scene 1", "frame", "set Car RCC_CarControllerV3 brakeInput 1", "frame 6");
        Assert.True(Named("BrakeLights").activeSelf);
        Run("set Car RCC_CarControllerV3 brakeInput 0", "frame 6");
        Assert.False(Named("BrakeLights").activeSelf);
        // A barrier hit makes the car kinematic and gives the barrier crashedObjectMaterial; 20
        // more frames restore barriar.
        Run("send Car OnCollisionEnter Barriar", "frame 16");
        Assert.True(Get<Rigidbody>("Car").isKinematic && StaticVariables.crashed);
        Assert.Equal("crashedObjectMaterial", Get<Renderer>("Barriar").materials[0].name);
        Run("frame 20");
        Assert.Equal("barriar", Get<Renderer>("Barriar").materials[0].name);
        // At the spot's 90 degree turn the car parks and model 3 turns green; leaving unparks it,
        // model 1 yellow.
        Run("set Car Transform position 10,0,22", "set Car Transform rotation 0,90,0", "frame 15", "send Car OnTriggerStay Area_Finish");
        Assert.True(StaticVariables.parked);
        Assert.Equal(green, Get<Renderer>("Area_Finish_Model_3").materials[0].color);
        Run("send Car OnTriggerExit Area_Finish");
        Assert.False(StaticVariables.parked);
        Assert.Equal(Color.yellow, Get<Renderer>("Area_Finish_Model_1").materials[0].color);
    }

    [Fact]
    public void SpotFoldsTheCarsYawAndNeedsItWithinOneUnitAndSlow()
    {
        // Level 2's spot is at 12,24 turned 0.
        Run("scene 2", "frame", "set Car Transform position 12.9,0,24", "set Car Transform rotation 0,350,0", "frame 15", "send Car OnTriggerStay Area_Finish");
        Assert.True(StaticVariables.parked);
        Run("set Car Transform rotation 0,195,0", "frame 15", "send Car OnTriggerStay Area_Finish");
        Assert.False(StaticVariables.parked);
        Assert.Equal(Color.red, Get<Renderer>("Area_Finish_Model_2").materials[0].color);
        // 1.1 units off is refused, as is a speed of 1.
        Run("set Car Transform rotation 0,0,0", "set Car Transform position 13.1,0,24", "frame 15", "send Car OnTriggerStay Area_Finish");
        Assert.False(StaticVariables.parked);
        Run("set Car Transform position 12,0,24", "set Car Rigidbody velocity 1,0,0", "frame 15", "send Car OnTriggerStay Area_Finish");
        Assert.False(StaticVariables.parked);
        // A car at 150 is 60 off a bay turned 30.
        Run("set Car Rigidbody velocity 0,0,0", "set Area_Finish Transform rotation 0,30,0", "set Car Transform rotation 0,150,0", "frame 15", "send Car OnTriggerStay Area_Finish");
        Assert.False(StaticVariables.parked);
    }
}
