/*
 * Plays the level scene through the base class's helpers and checks what the game must do. Each
 * test sets PlayerPrefs, then either loads scene 3 or starts a level with its objective closed,
 * then presses shown buttons or runs the engine clock for set seconds. Results are read from which
 * objects are active, UI texts, PlayerPrefs, Time.timeScale, static game fields, and the log lines
 * that Debug.Log writes to the captured standard error. Progress along the road is the player's z,
 * and the shown bay is the single active object whose name starts with Bay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    [Fact]
    public void EachLevelSetsItsPassengersAndTwoBays()
    {
        // Indexed by level minus one: level 4 expects 2 passengers, level 15 expects 3.
        int[] passengers = { 1, 1, 1, 2, 3, 2, 3, 1, 2, 2, 1, 3, 2, 2, 3 };
        // Set once before the loop; the Cash text checked after level 15 shows that loading the
        // scene reads this saved value.
        PlayerPrefs.SetInt("cash", 700);
        for (int level = 1; level <= 15; level++)
        {
            PlayerPrefs.SetInt("levelno", level);
            // Load also runs one frame, so the level's setup has run before the static count is
            // read.
            Load(3);
            Assert.Equal(passengers[level - 1], LevelManager.passenger);
        }
        // From here only level 15 is checked: its drop-off bay starts hidden, and ShownBay, which
        // throws unless exactly one Bay object is active, must be a different bay, the pick-up.
        GameObject dropOff = LevelManager.lastparking;
        Assert.False(dropOff.activeSelf);
        // The stub names each loaded sprite after the path given to Resources.Load, so this checks
        // which image the drop-off marker asked for.
        Assert.Equal("red-dot", dropOff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotEqual(dropOff, ShownBay);
        Assert.Equal("700", Text("Cash"));
        Assert.True(Shown("ObjectiveDialog"));
    }

    [Fact]
    public void SavedVehicleIsPlacedBoundAndSwitched()
    {
        PlayerPrefs.SetInt("vehicle", 1);
        Load(3);
        // Player is the first active object tagged Player, so the saved vehicle 1 must resolve to
        // Bus1.
        Assert.Equal("Bus1", Player.name);
        // The vehicle must stand exactly on one of BusPos's children; Contains compares Vector3
        // field by field.
        Assert.Contains(Player.transform.position, Children(Obj("BusPos").transform).Select(o => o.transform.position));
        Assert.Equal(Player.transform, Find<SmoothFollow1>().target);
        Press("LightOn");
        Assert.True(Player.transform.FindChild("HeadLight").gameObject.activeSelf);
        Press("NextVehicle");
        // Bus1 is now inactive, so the tag lookup skips it and Player resolves to Bus2; the
        // camera's target must follow.
        Assert.False(Obj("Bus1").activeSelf);
        Assert.Equal("Bus2", Player.name);
        Assert.Equal(Player.transform, Find<SmoothFollow1>().target);
    }

    [Fact]
    public void ObjectiveOkStartsTheCountdownThatFailsAtZero()
    {
        PlayerPrefs.SetInt("levelno", 1);
        Load(3);
        Engine.Run(1);
        // Before OK, one second of frames must read 09 : 59; OK's press, 0.1 s by Play's default,
        // must bring it to 09 : 58.
        Assert.Equal("09 : 59", Text("Time"));
        Press("OK");
        Assert.False(Shown("ObjectiveDialog"));
        Assert.Equal("09 : 58", Text("Time"));
        TimeerScript timer = Find<TimeerScript>();
        timer.min = 0;
        timer.sec = 1.1f;
        // With 1.1 s left, 0.2 s of frames takes the seconds under one, so the display truncates
        // to 00 : 00 and the controls must already be hidden.
        Engine.Run(0.2f);
        Assert.False(Shown("Controls"));
        Assert.Equal("00 : 00", Text("Time"));
        float left = timer.sec;
        Engine.Run(0.2f);
        // The countdown must stop there: another 0.2 s leaves sec unchanged, and the failed dialog
        // follows within 0.9 s more, with the game frozen at timeScale 0.
        Assert.Equal(left, timer.sec);
        Engine.Run(0.9f);
        Assert.True(Shown("LevelFailedDialog"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimerRollsOverTheMinuteAndPadsTheSeconds()
    {
        StartLevel(1);
        TimeerScript timer = Find<TimeerScript>();
        timer.min = 2;
        timer.sec = 1.01f;
        // One frame is assumed to take more than the 0.01 s above one, so with min 2 the display
        // must roll to 01 : 59 rather than fail.
        Engine.Frame();
        Assert.Equal("01 : 59", Text("Time"));
        timer.sec = 10.05f;
        Engine.Run(0.1f);
        // 10.05 less 0.1 s is 9.95, which must show truncated and zero-padded as 09.
        Assert.Equal("01 : 09", Text("Time"));
        Assert.False(Shown("LevelFailedDialog"));
    }

    [Fact]
    public void ButtonsDriveTheVehicleAndWorkItsGearLightsHornAndCamera()
    {
        StartLevel(1);
        float start = Z;
        Press("Race", 1);
        Press("Brake", 1);
        // One second of Race then one of Brake must cover 3 to 5 units along z.
        Assert.InRange(Z, start + 3, start + 5);
        Press("Brake", 0.5f);
        // The follow camera must settle 15 units behind on z; the third argument rounds both
        // values to one decimal place before comparing.
        Assert.Equal(Z, Find<SmoothFollow1>().transform.position.z + 15, 1);
        Press("Race", 1);
        Press("Right", 0.5f);
        // eulerAngles comes back within 0 to 360, so a right turn reads as 5 to 90 and the later
        // turn past straight ahead reads 270 to 355, that is 5 to 90 degrees left.
        Assert.InRange(Player.transform.eulerAngles.y, 5, 90);
        Press("Left", 1);
        Assert.InRange(Player.transform.eulerAngles.y, 270, 355);
        Press("Brake", 1);
        float stopped = Z;
        Press("Reverse", 1);
        Assert.True(Z < stopped);

        // Gear toggles between the two icons, so a second press returns to Drive.
        Press("Gear");
        Assert.True(Shown("ReverseIcon") && !Shown("DriveIcon"));
        Press("Gear");
        Assert.True(Shown("DriveIcon") && !Shown("ReverseIcon"));
        GameObject headLight = Player.transform.FindChild("HeadLight").gameObject;
        Press("LightOn");
        Assert.True(headLight.activeSelf && Shown("LightOff") && !Shown("LightOn"));
        Press("LightOff");
        Assert.False(headLight.activeSelf);
        Press("Horn");
        // The stub AudioSource only logs, so the horn's play and stop appear as log lines named
        // after its clip.
        Assert.Contains("sound: horn", log.ToString());
        Assert.Contains("sound stopped: horn", log.ToString());
        Press("Cam");
        // Cam must move the follow camera's target to an object named View.
        Assert.Equal("View", Find<SmoothFollow1>().target.name);
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumeRestartOrMainMenu()
    {
        StartLevel(1);
        Press("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseDialog"));
        float z = Z;
        // Race is still a shown button while paused, so Press succeeds, yet with timeScale 0 the
        // vehicle must not move.
        Press("Race", 1);
        Assert.Equal(z, Z);
        Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseDialog"));
        Press("Pause");
        // Restart must reload the level, showing its objective again, and leave timeScale back at
        // 1.
        Press("Restart");
        Assert.True(Shown("ObjectiveDialog"));
        Assert.Equal(1, Time.timeScale);
        Press("Pause");
        Press("MainMenu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Level 5's pick-up must pay out 3000: the test starts from cleared PlayerPrefs, so all of it
    /// comes from this boarding.
    /// </summary>
    [Fact]
    public void PassengersBoardAtThePickUpBayAndTheDropOffBayAppears()
    {
        StartLevel(5);
        GameObject pickUp = ShownBay;
        DriveTo(pickUp.transform.position.z);
        // DriveTo stops on the bay's z; three seconds standing there give the boarding time to
        // finish.
        Engine.Run(3);
        Assert.All(Children(pickUp.transform.FindChild("passenger")), p => Assert.False(p.activeSelf));
        Assert.Equal(3000, PlayerPrefs.GetInt("cash"));
        Assert.Equal("3000", Text("Cash"));
        // The stub's Animation.Play() without a name plays the component's own name, which is its
        // object's, so Dollar means the coin animation started.
        Assert.Equal("Dollar", Obj("Dollar").GetComponent<Animation>().playing);
        Assert.True(LevelManager.lastparking.activeSelf);
        Assert.True(Shown("Controls"));
    }

    [Fact]
    public void DrivingThroughABayResetsTheParkingBar()
    {
        StartLevel(1);
        GameObject pickUp = ShownBay;
        float most = 0;
        // Race is held one frame at a time until 4 units past the bay, never stopping, while the
        // highest parking bar fill is recorded.
        while (Z < pickUp.transform.position.z + 4)
        {
            Press("Race", Time.frameStep);
            most = System.Math.Max(most, Obj("ParkingBar").GetComponent<Image>().fillAmount);
        }
        // The bar must have started filling on the bay but never neared full, and leaving must
        // empty it to 0.
        Assert.InRange(most, 0.05f, 0.95f);
        Assert.Equal(0, Obj("ParkingBar").GetComponent<Image>().fillAmount);
        Transform waiting = pickUp.transform.FindChild("passenger").GetChild(0);
        // No passenger boards: the first waiting one stays shown with its characterMovement still
        // disabled.
        Assert.True(waiting.gameObject.activeSelf);
        Assert.False(waiting.GetComponent<characterMovement>().enabled);
    }

    [Fact]
    public void DropOffCompletesTheLevelAndNextLevelPlaysTheUnlockedOne()
    {
        StartLevel(1);
        DriveTo(ShownBay.transform.position.z);
        Engine.Run(3);
        GameObject dropOff = LevelManager.lastparking;
        DriveTo(dropOff.transform.position.z);
        // Arriving at the drop-off must switch off the controls and the follow camera at once.
        Assert.False(Shown("Controls"));
        Assert.False(Find<SmoothFollow1>().enabled);
        Engine.Run(0.5f);
        GameObject rider = Player.transform.FindChild("Passenger").GetChild(0).gameObject;
        Assert.True(rider.activeSelf);
        // Half a second later the rider must be out and more than one unit along +x from the
        // vehicle.
        Assert.True(rider.transform.position.x > Player.transform.position.x + 1);
        Engine.Run(1);
        Assert.True(Shown("LevelCompleteDialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklevelno"));
        Press("NextLevel");
        // NextLevel must reload scene 3 itself with levelno raised to 2, showing the next
        // objective.
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
        Assert.True(Shown("ObjectiveDialog"));
        Load(1);
        // Scene 1 is the level select: with unlocklevelno at 2, level 2's lock hides and level 3's
        // stays.
        Assert.False(Shown("Lock2"));
        Assert.True(Shown("Lock3"));
    }

    [Fact]
    public void RainTrafficAndTheBarrierOnTheRoad()
    {
        StartLevel(1);
        NavMeshAgent traffic = Obj("TrafficCar").GetComponent<NavMeshAgent>();
        while (Z < 12) Press("Race", Time.frameStep);
        Press("Brake", 1);
        // Passing z 12 must start the rain and darken the Sun light fully.
        Assert.True(Shown("Rain"));
        Assert.Equal(0, Obj("Sun").GetComponent<Light>().intensity);
        Engine.Run(30);
        Assert.False(Shown("Rain"));
        // Thirty seconds later the rain must have ended and the light be back at 0.8, not the
        // stub's default intensity of 1.
        Assert.Equal(0.8f, Obj("Sun").GetComponent<Light>().intensity);
        while (Z < 35) Press("Race", Time.frameStep);
        // The traffic car's agent must be held at speed 0 once past z 35, then released to 5 past
        // z 41.
        Assert.Equal(0, traffic.speed);
        while (Z < 41) Press("Race", Time.frameStep);
        Assert.Equal(5, traffic.speed);
        // Racing on for at most 500 frames must hit the barrier and fail between z 80 and 92; the
        // cap ends the loop if it never does.
        for (int i = 0; i < 500 && !Shown("LevelFailedDialog"); i++) Press("Race", Time.frameStep);
        Assert.True(Shown("LevelFailedDialog"));
        Assert.InRange(Z, 80, 92);
    }

    [Fact]
    public void SignalAheadIsLoggedAndHoldsTheTrafficWhileItsStopLightIsOn()
    {
        StartLevel(1);
        while (Z < 62) Press("Race", Time.frameStep);
        Assert.Contains("ruk jao", log.ToString());
        checkSignals traffic = Find<checkSignals>();
        // CheckSig is called directly on the Signal object; the static StopAtSignal must then hold
        // while StopLight stays active.
        traffic.CheckSig(Obj("Signal"));
        Assert.True(checkSignals.StopAtSignal);
        Engine.Run(1);
        Assert.True(checkSignals.StopAtSignal);
        // Turning StopLight off must clear StopAtSignal within 0.6 seconds.
        Obj("StopLight").SetActive(false);
        Engine.Run(0.6f);
        Assert.False(checkSignals.StopAtSignal);
    }

    [Fact]
    public void CoinTyresAndBayArrowsAnimateAndButtonsClick()
    {
        StartLevel(1);
        // Rotations are structs, so these are copies taken before any frames, compared field by
        // field below.
        Quaternion coin = Obj("Dollar").transform.rotation, wheel = Player.transform.FindChild("Wheel").localRotation;
        Transform arrows = ShownBay.transform.GetChild(1);
        // The bay's arrows must light in turn: after 0.6 s the first is on and the second off.
        Assert.False(arrows.GetChild(0).gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.True(arrows.GetChild(0).gameObject.activeSelf);
        Assert.False(arrows.GetChild(1).gameObject.activeSelf);
        Assert.NotEqual(coin, Obj("Dollar").transform.rotation);
        Assert.NotEqual(wheel, Player.transform.FindChild("Wheel").localRotation);
        // The only button pressed here is StartLevel's OK, so its click must be in the log.
        Assert.Contains("sound: button click", log.ToString());
    }
}
