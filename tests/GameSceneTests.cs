/*
 * Drives the Game scene through its public controls and checks what each controller shows, saves
 * or logs in response. Every test uses GameTest's setup: Load runs a scene's first frames,
 * StartQuest presses Play and waits for the products, and FreeDrive loads the scene with no quest.
 * Time advances in fixed 0.02 s frames through Host.Step and Host.Run, so the chosen frame counts
 * and run lengths decide which thresholds a value has crossed when it is asserted. PlayerPrefs
 * holds progress and money, and the tests write it to set up cases as well as read it back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : GameTest
{
    /// <summary>
    /// StartedQuest 0 selects the run without a quest, and it is written before Load so the loaded
    /// scene reads it.
    /// </summary>
    static void FreeDrive()
    {
        PlayerPrefs.SetInt("StartedQuest", 0);
        Load("Game");
    }

    [Fact]
    public void FreeDrive_PutsTheTruckAtTheFreeStartAndShowsTheControls()
    {
        FreeDrive();
        // With no quest the truck spawns at once at the free start, 50 back on z, the touch
        // controls show, and there is no star timer because nothing is timed.
        AssertNear(new Vector3(0, 0, -50), Truck.transform.position);
        Assert.True(Scenes.Game.UI_ControllerPanel.activeSelf);
        Assert.False(Scenes.QuestPanel.gameObject.activeSelf);
        Assert.False(Scenes.GameOver.gameObject.activeSelf);
        Assert.True(Scenes.Game.StarTimer == null);
        // The analytics view name carries the truck and quest numbers, and quest 0 here is the
        // free run.
        Assert.True(Logged("Analytics: view TG_PlayGame_Truck_0_Quest_0"));
    }

    [Fact]
    public void QuestStart_FillsThePanelDrawsTheStartAndPlaySpawnsTheTruckAndProducts()
    {
        Load("Game");
        Controller_QuestPanel panel = Scenes.QuestPanel;
        // Before Play the panel shows the first quest: three wheat loads to the shop, star times
        // of one, one and a half and two minutes for three, two and one stars, then the money and
        // time rewards.
        Assert.Equal("Deliver Wheat|3|WHEAT|SHOP|01:00 sec.|01:30 sec.|02:00 sec.|900|30", string.Join("|", panel.QuestName.text, panel.ProductCount.text,
            panel.ProductName.text, panel.BuildingName.text, panel.StarTimer_3.text, panel.StarTimer_2.text, panel.StarTimer_1.text, panel.MoneyReward.text, panel.TimeReward.text));
        // The start marker draws a two-point line whose second point is 10 ahead on z, and no
        // truck exists until Play is pressed.
        LineRenderer line = Scenes.Quests.Quests[0].QuestStartPosition.GetComponent<LineRenderer>();
        Assert.Equal(2, line.positionCount);
        AssertNear(new Vector3(0, 0, 10), line.GetPosition(1));
        Assert.True(Truck == null);

        // After Play and 1.2 s the truck is at the origin, three products have spawned just behind
        // it, and the quest reports loading as finished.
        QuestData quest = StartQuest();
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(Scenes.Game.UI_ControllerPanel.activeSelf);
        AssertNear(Vector3.zero, Truck.transform.position);
        GameObject[] products = GameObject.FindGameObjectsWithTag("Product");
        Assert.Equal(3, products.Length);
        AssertNear(new Vector3(0, 1.5f, -1), products[0].transform.position);
        Assert.True(quest.productLoadingFinished);
    }

    [Fact]
    public void Driving_TheTouchControlsGiveTorqueSteeringBrakesAwdReverseLightsTurbineAndSpeed()
    {
        FreeDrive();
        CarController car = Car;
        // One frame with no input: the brake holds the rear wheels with 3000 torque and no motor
        // torque, and the rear left light burns at 8.
        Host.Step(Frame);
        Assert.True(car.brake);
        Assert.Equal(3000, car.axleInfos[1].leftWheel.collider.brakeTorque);
        Assert.Equal(0, car.axleInfos[1].leftWheel.collider.motorTorque);
        Assert.Equal(8, car.lighting.rearLeft.intensity);

        // A hundred frames of throttle and right steering at 0.02 s each give the engine two
        // seconds to reach 3000 rpm.
        for (int i = 0; i < 100; i++)
        {
            Scenes.Controls.SpeedUP();
            Scenes.Controls.DriveToRight();
            Host.Step(Frame);
        }
        AxleInfo front = car.axleInfos[0], rear = car.axleInfos[1];
        Assert.Equal(3000, car.engine.currentRpm, 1);
        Assert.True(car.turbine.rpm > 0);
        // Without AWD only the rear axle is driven, and its torque is split evenly so each rear
        // wheel gets half.
        Assert.InRange(rear.torque, 1000.01f, 1300);
        Assert.Equal(rear.torque / 2, rear.rightWheel.collider.motorTorque);
        Assert.Equal(0, front.torque);
        // Only the front wheels steer, here to the full 30 degrees; while driving forward the
        // brakes release and the rear light goes dark.
        Assert.Equal(30, front.leftWheel.collider.steerAngle, 3);
        Assert.Equal(0, rear.leftWheel.collider.steerAngle);
        Assert.Equal(0, rear.leftWheel.brakeTorque);
        Assert.Equal(0, car.lighting.rearRight.intensity);
        // The wheel meshes follow their colliders each frame.
        AssertNear(front.leftWheel.collider.transform.position, front.leftWheel.visual.position);

        // Turning AWD on gives the front axle the same torque as the rear.
        Controller_UI_INPUT.ChangeAWDStatus();
        Host.Step(Frame);
        Assert.True(car.awd);
        Assert.Equal(front.torque, rear.torque);
        Assert.True(front.torque > 0);

        // Gear slider at 0 selects reverse, gear -1: torque turns negative and the rear light
        // comes back on.
        GameObject.Find("GearSlider").GetComponent<Slider>().value = 0;
        Host.Step(Frame);
        Assert.Equal(-1, car.transmission.gear);
        Assert.True(rear.torque < 0);
        Assert.Equal(8, car.lighting.rearLeft.intensity);

        // The speed readout comes from the Rigidbody velocity, and 10 on z shows as 40.
        Truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Host.Step(Frame);
        Assert.Equal("40", Scenes.Speed.text);
    }

    [Fact]
    public void Fuel_BurnsByRpmIntoTheGaugeAndAnEmptyTankEndsTheRun()
    {
        FreeDrive();
        CarController car = Car;
        // Input of 1 holds the engine at 3000 rpm, the rate the burn below is worked from.
        Controller_UI_INPUT.HorizontalInput = 1;
        Host.Run(1.01f);
        // 3000 rpm: 3000 / 60 * 0.33 / 60 a second.
        Assert.Equal(99.725f, car.fuel.CurrentFuelValue, 3);
        // The gauge fraction is fuel over the 100 tank, so 99.725 gives 0.99725, and the progress
        // bar's x scale copies it.
        Assert.Equal(0.99725f, Controller_UI_Fuel.FuelStatus, 3);
        Assert.Equal(0.99725f, GameObject.FindGameObjectWithTag("FuelProgressBar").transform.localScale.x, 3);
        Assert.Equal("0.14", Scenes.FuelConsumption.text);
        // With AWD on, the burn rises from 0.275 to 0.3575 a second, thirty percent more.
        Controller_UI_INPUT.ChangeAWDStatus();
        Host.Run(1f);
        Assert.Equal(99.725f - 0.3575f, car.fuel.CurrentFuelValue, 3);

        // The remaining 0.2 burns out within the second. The value stops at exactly 0, the game
        // over panel names the cause, and on the next frame the rear axle gets no torque.
        car.fuel.CurrentFuelValue = 0.2f;
        Host.Run(1f);
        Assert.Equal(0, car.fuel.CurrentFuelValue);
        Assert.True(Scenes.GameOver.gameObject.activeSelf);
        Assert.Equal("Out of Fuel!", Scenes.GameOver.N_GameOverInfoText.text);
        Host.Step(Frame);
        Assert.Equal(0, car.axleInfos[1].torque);
    }

    [Fact]
    public void GasStation_OpensThePanelAndChargesForTheFuelItAdds()
    {
        FreeDrive();
        PlayerPrefs.SetInt("UserMoney", 1000);
        CarController car = Car;
        Collider truck = Truck.GetComponent<Collider>();
        // A trigger enter by the truck's collider opens the fuel panel.
        Scenes.GasStation.SendMessage("OnTriggerEnter", truck);
        Controller_UI_FuelFill panel = Scenes.FuelFill;
        Assert.True(panel.gameObject.activeSelf);
        car.fuel.CurrentFuelValue = 50;
        // A half-full gauge leaves 50 to fill, priced at 100, so each unit costs $2.
        Controller_UI_Fuel.changeFuelStatus(0.5f, 0);
        Host.Step(Frame);
        Assert.Equal("100", panel.FuelFillCostValue.text);

        // Each Plus adds one unit at $2, so six make $12, and Minus takes one back off for $10.
        for (int i = 0; i < 6; i++) panel.PlusButton.onClick.Invoke();
        Assert.Equal("$12", panel.FuelPriceValue.text);
        panel.MinusButton.onClick.Invoke();
        Assert.Equal("$10", panel.FuelPriceValue.text);
        panel.PlusButton.onClick.Invoke();
        // Close pays for the chosen amount, 1000 - 12 = 988 money and 50 + 6 = 56 fuel, then hides
        // the panel.
        panel.CloseButton.onClick.Invoke();
        Assert.Equal("$12", panel.FuelPriceValue.text);
        Assert.Equal(988, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(56, car.fuel.CurrentFuelValue, 3);
        Assert.False(panel.gameObject.activeSelf);

        // The next visit starts from nothing: closing at once buys nothing.
        Scenes.GasStation.SendMessage("OnTriggerEnter", truck);
        panel.CloseButton.onClick.Invoke();
        Assert.Equal(988, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(56, car.fuel.CurrentFuelValue, 3);

        // Plus stops short of a full tank.
        Scenes.GasStation.SendMessage("OnTriggerEnter", truck);
        // Plus is capped by the gauge fraction, not by the stored fuel: from 0.915, eight steps
        // reach 0.995 for $16, and a ninth would pass a full tank.
        Controller_UI_Fuel.changeFuelStatus(0.915f, 0);
        for (int i = 0; i < 9; i++) panel.PlusButton.onClick.Invoke();
        Assert.Equal("$16", panel.FuelPriceValue.text);
        // Too little money buys nothing, says what is missing and keeps the panel open.
        PlayerPrefs.SetInt("UserMoney", 10);
        // $16 against a balance of $10 leaves the $6 gap in the message.
        panel.CloseButton.onClick.Invoke();
        Assert.True(Logged("You need $6 more."));
        Controller_UI_Fuel.changeFuelStatus(0.5f, 0);
        Host.Step(Frame);
        // A full fill at half gauge costs 50 × $2 = $100, which is $90 over the balance of 10.
        panel.FullFillButton.onClick.Invoke();
        Assert.True(Logged("You need $90 more."));
        Assert.Equal(10, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(56, car.fuel.CurrentFuelValue, 3);
        Assert.True(panel.gameObject.activeSelf);
        PlayerPrefs.SetInt("UserMoney", 988);
        // With 988 the full fill takes $100 and brings the tank to 100.
        panel.FullFillButton.onClick.Invoke();
        Assert.Equal(888, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(100, car.fuel.CurrentFuelValue);
        // Leaving the trigger closes the panel without a Close press.
        Scenes.GasStation.SendMessage("OnTriggerEnter", truck);
        Scenes.GasStation.SendMessage("OnTriggerExit", truck);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void QuestTimer_DropsTheStarsAtTheirTimesAndLosingTheLastEndsTheRun()
    {
        QuestData quest = StartQuest();
        Controller_UI_Timer timer = Scenes.Game.StarTimer;
        Image bar = GameObject.FindGameObjectWithTag("TimerProgressBar").GetComponent<Image>();
        // Each timer value sits 0.01 s below a star time, so the single 0.02 s frame carries it
        // across: 60 drops the third star, 90 the second and 120 the last.
        quest.QuestTimer = 59.99f;
        Host.Step(Frame);
        Assert.Equal(2, timer.QuestStars);
        Assert.Equal(Color.black, timer.Stars[2].color);
        // 74.98 + 0.02 = 75 shows as 01:15 and sets the bar to half.
        quest.QuestTimer = 74.98f;
        Host.Step(Frame);
        Assert.Equal("01:15 sec.", timer.TimerTextValue.text);
        Assert.Equal(0.5f, bar.rectTransform.localScale.x, 3);
        quest.QuestTimer = 89.99f;
        Host.Step(Frame);
        Assert.Equal(1, timer.QuestStars);
        Assert.Equal(Color.black, timer.Stars[1].color);
        // Losing the second star does not end the run; losing the last one does, with the time
        // message.
        Assert.False(Scenes.GameOver.gameObject.activeSelf);
        quest.QuestTimer = 119.99f;
        Host.Step(Frame);
        Assert.Equal(0, timer.QuestStars);
        Assert.Equal("Time UP", timer.TimerTextValue.text);
        Assert.True(Scenes.GameOver.gameObject.activeSelf);
        Assert.Equal("To Slow?", Scenes.GameOver.N_GameOverInfoText.text);
    }

    [Fact]
    public void Delivery_ParksAtTheTargetThenRatesPaysByProductsDeliveredAndOpensTheNextQuest()
    {
        QuestData quest = StartQuest();
        GameObject truck = Truck;
        Collider body = truck.GetComponent<Collider>();
        // An empty truck delivers nothing.
        Scenes.Target.SendMessage("OnTriggerEnter", body);
        Host.Run(3.2f);
        Assert.False(Scenes.ParkingPanel.activeSelf || Scenes.QuestComplete.gameObject.activeSelf);
        Scenes.Target.SendMessage("OnTriggerExit", body);

        GameObject[] products = GameObject.FindGameObjectsWithTag("Product");
        // Three products enter the truck's trigger and one leaves again, so the freight count
        // reads 2.
        foreach (GameObject product in products) truck.SendMessage("OnTriggerEnter", product.GetComponent<Collider>());
        truck.SendMessage("OnTriggerExit", products[0].GetComponent<Collider>());
        Host.Step(Frame);
        Assert.Equal("2", Scenes.Freight.text);

        // Only the selected quest's target takes the delivery.
        Scenes.Quests.Quests[1].Target.SendMessage("OnTriggerEnter", body);
        Host.Step(Frame);
        Assert.False(Scenes.ParkingPanel.activeSelf);
        Scenes.Target.SendMessage("OnTriggerEnter", body);
        // Parking counts down from 3 s, so after 1.1 s the panel shows 2.
        Host.Run(1.1f);
        Assert.True(Scenes.ParkingPanel.activeSelf);
        Assert.Equal("2 sec.", Scenes.Parking.text);
        // Leaving the target hides the panel, and the countdown restarts on re-entry: 2.9 s is not
        // enough and 3.1 s completes the delivery.
        Scenes.Target.SendMessage("OnTriggerExit", body);
        Assert.False(Scenes.ParkingPanel.activeSelf);
        Scenes.Target.SendMessage("OnTriggerEnter", body);
        Host.Run(2.9f);
        Assert.False(Scenes.QuestComplete.gameObject.activeSelf);
        Host.Run(0.2f);
        Controller_QuestCompletePanel panel = Scenes.QuestComplete;
        Assert.True(panel.gameObject.activeSelf);
        Assert.False(Scenes.ParkingPanel.activeSelf);
        Assert.Equal("Deliver Wheat Completed", panel.QuestName.text);
        // Finishing within the first minute saves the third star for quest 1 and opens quest 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Quest_1_Star_3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Quest_2_Opened"));
        // Next stays disabled while the reward counts up.
        Assert.False(panel.NextLevelButton.interactable);

        Host.Run(8f);
        Assert.True(quest.QuestEnded);
        // The 900 reward is paid per product, so 2 of 3 delivered gives 600.
        Assert.Equal("600", panel.QuestRewardMoney.text);
        Assert.Equal(600, PlayerPrefs.GetInt("UserMoney"));
        Assert.True(panel.NextLevelButton.interactable);

        // Restart hides the complete panel and shows the same quest again.
        panel.RestartButton.onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(Scenes.QuestPanel.gameObject.activeSelf);
        Assert.Equal("Deliver Wheat", Scenes.QuestPanel.QuestName.text);
        panel.gameObject.SetActive(true);
        // Next moves StartedQuest to 2 and shows the corn quest.
        panel.NextLevelButton.onClick.Invoke();
        Assert.Equal(2, PlayerPrefs.GetInt("StartedQuest"));
        Assert.Equal("Deliver Corn", Scenes.QuestPanel.QuestName.text);
        // Play starts only the quest shown.
        Scenes.QuestPanel.PlayButton.onClick.Invoke();
        Assert.True(Scenes.Quests.Quests[1].QuestStarted);
        Assert.False(quest.QuestStarted);
        panel.gameObject.SetActive(true);
        // Bonus loads the Garage scene.
        panel.BonusButton.onClick.Invoke();
        Host.Step(Frame);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void GameOverPanel_ShowsTheNormalOrTheChaosFrameWithTheirButtons()
    {
        Load("Game");
        Controller_GameOverPanel panel = Scenes.GameOver;
        // In quest mode, game over shows the normal frame.
        Controller_Game.GameOver();
        Assert.True(panel.NormalFrame.activeSelf);
        Assert.False(panel.ChaosFrame.activeSelf);
        panel.N_RestartButton.onClick.Invoke();
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(Scenes.QuestPanel.gameObject.activeSelf);
        Controller_Game.GameOver();
        // The garage button loads Garage, which needs two frames to show the owned first truck.
        panel.N_GarageButton.onClick.Invoke();
        Host.Step(Frame);
        Host.Step(Frame);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(Scenes.Cards[0].OwnedMark.activeSelf && Scenes.Garage.ActiveTruck != null);

        // After connecting to Play services, a free run's game over shows the chaos frame instead.
        GooglePlayConnection.instance.connect();
        FreeDrive();
        panel = Scenes.GameOver;
        Controller_Game.GameOver();
        Assert.True(panel.ChaosFrame.activeSelf);
        Assert.False(panel.NormalFrame.activeSelf);
        GameObject oldTruck = Truck;
        // Chaos Restart replaces the truck: the old object is destroyed and a new one tagged
        // Player is found.
        panel.C_RestartButton.onClick.Invoke();
        Host.Step(Frame);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(oldTruck == null && Truck != null);
        Controller_Game.GameOver();
        // Chaos Bonus loads the Shop scene.
        panel.C_BonusButton.onClick.Invoke();
        Host.Step(Frame);
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void ChaosLeaderboard_CountsTheMetresSubmitsThemAndShowsTheRanksAroundThePlayer()
    {
        // Eight other scores are posted first, and six of them beat the 123 the player will reach.
        int[] others = { 900, 700, 500, 400, 300, 200, 100, 50 };
        for (int i = 0; i < others.Length; i++)
            GooglePlayManager.AddScore("YOUR_LEADERBOARD_ID", new GooglePlayerTemplate { playerId = "p" + i, name = "Other" + i }, others[i]);
        GooglePlayConnection.instance.connect();
        FreeDrive();
        Host.Run(3.1f);
        Truck.transform.position += new Vector3(0, 0, 123.4f);
        Host.Step(Frame);
        // The displayed distance drops the fraction, so 123.4 shows as 123 m.
        Assert.Equal("123 m", Scenes.Chaos.ScoreText.text);

        // After game over the counter is frozen: 50 more metres leave it at 123, and 3.1 s later
        // that score is on the board.
        Controller_Game.GameOver();
        Truck.transform.position += new Vector3(0, 0, 50);
        Host.Run(3.1f);
        Assert.Equal("123 m", Scenes.Chaos.ScoreText.text);
        Assert.Equal(123, SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);
        // The player is 7th: the rows start four ranks above.
        RankingCollumn[] rows = Scenes.GameOver.ChaosFrame.GetComponent<Controller_Leaderboard>().RankingCols;
        // Rank 3 is the third posted score, 500, and row 4 holds the player.
        Assert.Equal("3 Other2 500", rows[0].RankText.text + " " + rows[0].NameText.text + " " + rows[0].ScoreText.text);
        Assert.Equal("7 Player 123", rows[4].RankText.text + " " + rows[4].NameText.text + " " + rows[4].ScoreText.text);

        // A new truck counts afresh.
        Scenes.GameOver.C_RestartButton.onClick.Invoke();
        Host.Step(Frame);
        Host.Step(Frame);
        Assert.Equal("0 m", Scenes.Chaos.ScoreText.text);

        // A Restart before the submit still sends the finished run's metres.
        Truck.transform.position += new Vector3(0, 0, 200);
        Host.Step(Frame);
        // The game over comes 1 s before Restart. The submit still lands about 3.1 s after game
        // over and posts 200, while the new truck's counter reads 0.
        Controller_Game.GameOver();
        Host.Run(1f);
        Scenes.GameOver.C_RestartButton.onClick.Invoke();
        Host.Run(2.1f);
        Assert.Equal("0 m", Scenes.Chaos.ScoreText.text);
        Assert.Equal(200, SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard("YOUR_LEADERBOARD_ID").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);
    }

    [Fact]
    public void LeavingALevel_GoesToSceneZeroAndSendsTheStatistics()
    {
        QuestData quest = StartQuest();
        // 42.9 + 0.02 is logged as 42, so the game over timing is cut to whole seconds.
        quest.QuestTimer = 42.9f;
        Host.Step(Frame);
        Controller_Game.GameOver();
        Assert.True(Logged("Analytics: timing GameOver_Truck_0_Quest_1 42"));
        // Escape returns to MainMenu and restores time scale 1.
        Host.KeyUp(KeyCode.Escape);
        Host.Step(Frame);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Load("Game");
        // Quitting reports a played count of 2, one for each Game load in this test.
        Host.Quit();
        Assert.True(Logged("Analytics: event OnApplicationQuit/Statistics/PlayedCount 2"));
    }

    [Fact]
    public void CameraFollowMapMarkerMiniMapAndTargetDistance()
    {
        StartQuest();
        Host.Run(4f);
        Transform camera = Camera.main.transform;
        // After 4 s the camera has settled 8 up and 15 behind the truck at the origin, looking
        // down at it.
        AssertNear(new Vector3(0, 8, -15), camera.position, 0.1f);
        AssertNear(new Vector3(0, -8, 15).normalized, camera.forward, 0.02f);
        Transform marker = GameObject.Find("MapMarker").transform;
        // The map marker sits 100 above the truck, and the target panel reports its distance with
        // two decimals.
        Assert.Equal(100, marker.position.y);
        Assert.InRange(marker.position.z, -0.5f, 0.5f);
        Assert.Equal("100.00 m", Scenes.Game.UI_TagetPanelController.DistanceTextValue.text);

        // Horizontal input moves the x offset by 0.1 a frame.
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Host.Step(Frame);
        CameraSmoothFollow follow = camera.GetComponent<CameraSmoothFollow>();
        Assert.Equal(-0.1f, follow.CameraOfset.x, 4);
        // Vertical input nudges the height 0.2 a frame, within -20 to -8.
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", 1);
        Host.Step(Frame);
        Host.Step(Frame);
        // Two frames of upward input give -8 - 2 × 0.2 = -8.4.
        Assert.Equal(-8.4f, follow.CameraOfset.y, 4);
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", -1);
        // 0.1 s is five frames back, and -8.4 + 1.0 would be -7.4, so the height is clamped at -8.
        Host.Run(0.1f);
        Assert.Equal(-8, follow.CameraOfset.y);

        RectTransform map = GameObject.Find("MiniMap").GetComponent<RectTransform>();
        Controller_UI_MiniMap miniMap = map.GetComponent<Controller_UI_MiniMap>();
        // Each click toggles the mini map between its enlarged anchors and zero.
        miniMap.OnPointerClick(null);
        Assert.Equal(new Vector2(0.25f, 0.75f), map.anchorMax);
        miniMap.OnPointerClick(null);
        Assert.Equal(Vector2.zero, map.anchorMax);
    }

    [Fact]
    public void FarmByModeAndTheChaosFuelGaugesPlace()
    {
        FreeDrive();
        // A free run hides both quest targets and the farm buildings and shows the coins, with the
        // fuel gauge anchored near the top.
        Assert.False(Scenes.Target.gameObject.activeInHierarchy || Scenes.Quests.Quests[1].Target.gameObject.activeInHierarchy);
        Assert.False(GameObject.Find("Coins") == null);
        Assert.True(GameObject.Find("FarmGarage") == null && GameObject.Find("RoadBarrier") == null);
        Assert.Equal(new Vector2(0.44f, 0.9f), Scenes.FuelGauge.GetComponent<RectTransform>().anchorMin);

        // Quest 1 reverses this: no coins, the target and farm garage present, and the gauge
        // anchor reset to zero.
        PlayerPrefs.SetInt("StartedQuest", 1);
        Load("Game");
        Assert.True(GameObject.Find("Coins") == null);
        Assert.True(Scenes.Target.gameObject.activeInHierarchy && GameObject.Find("FarmGarage") != null);
        Assert.Equal(Vector2.zero, Scenes.FuelGauge.GetComponent<RectTransform>().anchorMin);
    }

    [Fact]
    public void QuestCompletePanel_RatesByTheStarTimesOpensTheNextQuestOnlyWithAStarAndEndsAfterTheLast()
    {
        Load("Game");
        Controller_QuestCompletePanel panel = Scenes.QuestComplete;
        QuestData quest = Scenes.Quests.Quests[0];
        // The panel rates the run when it is enabled: 75 s misses the one-minute star but beats 90
        // s, so the third star is dark and two stars are saved.
        Controller_UI_Freight.FreightCount = 3;
        quest.MoneyReward = 1000;
        quest.QuestTimer = 75;
        panel.gameObject.SetActive(true);
        Assert.Equal("01:15 sec.", panel.QuestCompleteTime.text);
        Assert.Equal(Color.black, panel.Star3.color);
        Assert.Equal(Color.white, panel.Star2.color);
        Assert.Equal(1, PlayerPrefs.GetInt("Quest_1_Star_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Quest_1_Star_3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Quest_2_Opened"));
        Host.Run(4f);
        // The reward is rounded down per product: 1000 / 3 * 3.
        Assert.Equal(999, PlayerPrefs.GetInt("UserMoney"));
        // A faster replay lights every star again.
        panel.gameObject.SetActive(false);
        // 30 s beats every star time, so the third star shows white again.
        quest.QuestTimer = 30;
        panel.gameObject.SetActive(true);
        Assert.Equal(Color.white, panel.Star3.color);

        panel.gameObject.SetActive(false);
        PlayerPrefs.SetInt("StartedQuest", 2);
        // At 130 s quest 2 gets no star, so nothing is saved and quest 3 stays closed.
        Scenes.Quests.Quests[1].QuestTimer = 130;
        panel.gameObject.SetActive(true);
        Assert.Equal(Color.black, panel.Star1.color);
        Assert.Equal(0, PlayerPrefs.GetInt("Quest_2_Star_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Quest_3_Opened"));
        // Once the count has finished, Next from quest 2 loads MainMenu.
        Host.Run(10f);
        panel.NextLevelButton.onClick.Invoke();
        Host.Step(Frame);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
