/*
 * Builds each scene's objects in code when the host loads that scene by name, wiring components
 * through their public fields and tags. It keeps the objects that a host later reads or drives in
 * static fields. Register must run first: it hands the builders to Host and builds the trucks that
 * the Game and Garage scenes share. GameScene creates the game controller and the quest manager
 * before the quests, because Quest adds start points to Game and quests to Quests. The tags set
 * here are how the game's classes find each other at runtime, such as the fuel gauge's parts and
 * the quest manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builders for the scenes, creating the objects, components and field values that
/// the scenes' classes use, as Unity would load them from the scene files (art left out). What a host
/// reads or drives afterwards is kept in the fields below.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These references are filled by the builders when their scene is built, and each rebuild
    /// replaces them.
    /// </summary>
    public static AdvertisingController Ads;
    public static Controller_StartMenu Menu;
    public static Controller_Game Game;
    public static Controller_QuestPanel QuestPanel;
    public static Controller_QuestCompletePanel QuestComplete;
    public static Controller_GameOverPanel GameOver;
    public static Controller_Building_Target Target;
    public static GasFillTrigger GasStation;
    public static Controller_UI_FuelFill FuelFill;
    public static Controller_UI_INPUT Controls;
    public static Controller_UI_Chaos Chaos;
    public static Manager_Quest Quests;
    public static GameObject ParkingPanel, FuelGauge;
    public static Text Parking, FuelConsumption, Speed, Freight;
    public static Controller_Garage Garage;
    /// <summary>
    /// Two cards, one per truck in Trucks.
    /// </summary>
    public static Controller_TruckContainer[] Cards = new Controller_TruckContainer[2];
    public static Garage_Truck_Buy Buy;
    public static Garage_Truck_Upgrade Upgrade;
    /// <summary>
    /// One row per upgrade part; GarageScene casts each index to TruckUpgradeParts.UpgradeParts, so
    /// the five rows take values 0 to 4.
    /// </summary>
    public static TruckUpgradeParts[] Parts = new TruckUpgradeParts[5];
    public static Controller_UI_RampRotator Left, Right;
    public static Controller_UI_RampZoom ZoomOut;
    /// <summary>The truck prefabs, in one order for the Game and the Garage scenes.</summary>
    public static List<GameObject> Trucks;

    /// <summary>Registers the scenes in build order (scene 0 is the main menu) and builds the trucks.</summary>
    public static void Register()
    {
        // The order of these calls sets the indices: MainMenu 0, Game 1, Boot 2, Garage 3. Program
        // loads scenes by name.
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("Game", GameScene);
        Host.AddScene("Boot", Boot);
        Host.AddScene("Garage", GarageScene);
        // Both scene builders receive this same list, so index i names the same truck prefab in
        // the Game and the Garage scenes.
        Trucks = new List<GameObject> { Truck(), Truck() };
    }

    public static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        // The tag defaults to Untagged; callers pass the tags that FindGameObjectWithTag lookups
        // depend on.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component
    {
        // Each component gets a new object of its own; callers reach that object through the
        // returned component's gameObject or transform.
        return Obj(name, parent, tag).AddComponent<T>();
    }

    static void Boot()
    {
        // The tag lets the advertising controller be found by tag.
        Ads = Add<AdvertisingController>("AdvertisingController", null, "AdvertisingController");
    }

    static void MainMenu()
    {
        Menu = Add<Controller_StartMenu>("MenuController", null, "MenuController");
        Add<Image>("FreeModButton").gameObject.AddComponent<FreeModButton>();
    }

    static Button[] Buttons(Transform parent, params string[] names)
    {
        // One button object per name, in the given order; callers pick each button by its index in
        // that order.
        return System.Array.ConvertAll(names, n => Add<Button>(n, parent));
    }

    static void GameScene()
    {
        Game = Add<Controller_Game>("GameController");
        Game.FreeModStartPosition = Obj("FreeModStartPosition", null, "FreeModStartPosition").transform;
        // The gas station is placed 30 m along x from this point.
        Game.FreeModStartPosition.position = new Vector3(0, 0, -50);
        Camera camera = Add<Camera>("Main Camera", null, "MainCamera");
        camera.gameObject.AddComponent<CameraSmoothFollow>();
        Add<PlayerFollowMap>("MapMarker").transform.position = new Vector3(0, 100, 0);
        Add<RectTransform>("MiniMap").gameObject.AddComponent<Controller_UI_MiniMap>();

        Transform ui = Obj("Canvas").transform;
        Game.UI_ControllerPanel = Obj("ControllerPanel", ui);
        // The touch controls start hidden.
        Game.UI_ControllerPanel.SetActive(false);
        Controls = Game.UI_ControllerPanel.AddComponent<Controller_UI_INPUT>();
        Slider gear = Add<Slider>("GearSlider", Game.UI_ControllerPanel.transform);
        // The value is set before the listener is added, so this first value reaches no listener;
        // each later change calls gearSelect.SliderValueChange.
        gear.value = 1;
        GearSelect gearSelect = gear.gameObject.AddComponent<GearSelect>();
        gear.onValueChanged.AddListener(value => gearSelect.SliderValueChange());
        Add<Controller_UI_Speedometer>("Speedometer", ui);
        Add<RectTransform>("SpeedometerArrow", ui, "SpeedometerArrow");
        Speed = Add<Text>("SpeedometerValue", ui, "SpeedometerValue");
        FuelGauge = Add<RectTransform>("FuelGauge", ui).gameObject;
        // Controller_UI_Fuel finds its bar and consumption text in Start by the tags given on the
        // next lines and keeps them in static fields; without those tags changeFuelStatus skips
        // both. The bar is scaled along x by the fill, clamped to 0..1, so 0.4 gives (0.4, 1, 1).
        FuelGauge.AddComponent<Controller_UI_Fuel>();
        FuelGauge.AddComponent<Controller_UI_Fuel_Chaos>();
        Add<Image>("FuelProgressBar", FuelGauge.transform, "FuelProgressBar");
        FuelConsumption = Add<Text>("FuelConsumptionValue", FuelGauge.transform, "FuelConsumptionValue");
        Freight = Add<Text>("FreightCount", ui);
        // The same Text is kept in Freight for the host and given to the component, which writes
        // the static FreightCount into it on each Update.
        Freight.gameObject.AddComponent<Controller_UI_Freight>().FreightCountText = Freight;

        // Quest panel
        QuestPanel = Add<Controller_QuestPanel>("QuestPanel", ui);
        Transform qp = QuestPanel.transform;
        QuestPanel.QuestName = Add<Text>("QuestName", qp);
        QuestPanel.ProductImage = Add<Image>("ProductImage", qp);
        QuestPanel.ProductName = Add<Text>("ProductName", qp);
        QuestPanel.ProductCount = Add<Text>("ProductCount", qp);
        QuestPanel.BuildingName = Add<Text>("BuildingName", qp);
        QuestPanel.BuildingImage = Add<Image>("BuildingImage", qp);
        QuestPanel.StarTimer_3 = Add<Text>("StarTimer_3", qp);
        QuestPanel.StarTimer_2 = Add<Text>("StarTimer_2", qp);
        QuestPanel.StarTimer_1 = Add<Text>("StarTimer_1", qp);
        QuestPanel.MoneyReward = Add<Text>("MoneyReward", qp);
        QuestPanel.TimeReward = Add<Text>("TimeReward", qp);
        QuestPanel.PlayButton = Add<Button>("PlayButton", qp);
        // Hidden at load; Game holds it as UI_QuestPanel.
        Game.UI_QuestPanel = QuestPanel.gameObject;
        Game.UI_QuestPanel.SetActive(false);

        // Target distance and timer
        Game.UI_TagetPanel = Obj("TargetPanel", ui);
        Game.UI_TagetPanel.SetActive(false);
        Game.UI_TagetPanelController = Game.UI_TagetPanel.AddComponent<Controller_UI_TargetDistance>();
        Game.UI_TagetPanelController.DistanceTextValue = Add<Text>("Distance", Game.UI_TagetPanel.transform);
        Game.UI_TagetPanelController.DistanceTextStrokeValue = Add<Text>("DistanceStroke", Game.UI_TagetPanel.transform);
        Game.StarTimer = Add<Controller_UI_Timer>("Timer", ui);
        // The three star images, in order.
        Game.StarTimer.Stars = new[] { Add<Image>("Star1", Game.StarTimer.transform), Add<Image>("Star2", Game.StarTimer.transform), Add<Image>("Star3", Game.StarTimer.transform) };
        Add<Image>("TimerProgressBar", Game.StarTimer.transform, "TimerProgressBar");
        Add<Text>("TimerTextValue", Game.StarTimer.transform, "TimerTextValue");

        // Parking panel, shown at the target
        ParkingPanel = Obj("ParkingPanelContainer", ui, "ParkingPanelContainer");
        ParkingPanel.AddComponent<Controller_UI_Parking>();
        Add<Image>("ParkingProgressBar", ParkingPanel.transform, "ParkingProgressBar");
        Parking = Add<Text>("ParkingTime", ParkingPanel.transform, "ParkingTime");

        // Quest complete panel, hidden until a delivery ends
        QuestComplete = Add<Controller_QuestCompletePanel>("QuestCompletePanel", ui);
        Transform qc = QuestComplete.transform;
        // Stays inactive until a target switches it on after ParkingTime seconds of parking.
        QuestComplete.gameObject.SetActive(false);
        QuestComplete.GameController = Game;
        QuestComplete.QuestName = Add<Text>("QuestName", qc);
        QuestComplete.Star1 = Add<Image>("Star1", qc);
        QuestComplete.Star2 = Add<Image>("Star2", qc);
        QuestComplete.Star3 = Add<Image>("Star3", qc);
        QuestComplete.QuestCompleteTime = Add<Text>("QuestCompleteTime", qc);
        QuestComplete.QuestRewardMoney = Add<Text>("QuestRewardMoney", qc);
        // The buttons are taken by index in the order named: Next, Restart, Home, Bonus.
        Button[] qcButtons = Buttons(qc, "Next", "Restart", "Home", "Bonus");
        QuestComplete.NextLevelButton = qcButtons[0];
        QuestComplete.RestartButton = qcButtons[1];
        QuestComplete.HomeButton = qcButtons[2];
        QuestComplete.BonusButton = qcButtons[3];

        // Chaos score and the game over panel with its two frames
        Chaos = Add<Controller_UI_Chaos>("ChaosPanelContainer", ui);
        // Controller_UI_Chaos writes the Player truck's driven metres here on each Update, as a
        // whole number followed by " m".
        Chaos.ScoreText = Add<Text>("ChaosScore", Chaos.transform);
        GameOver = Add<Controller_GameOverPanel>("GameOverPanel", ui, "GameOverPanel");
        GameOver.GameController = Game;
        GameOver.NormalFrame = Obj("NormalFrame", GameOver.transform);
        GameOver.N_GameOverInfoText = Add<Text>("Info", GameOver.NormalFrame.transform);
        Button[] normal = Buttons(GameOver.NormalFrame.transform, "Restart", "Home", "Bonus", "Garage", "Login");
        GameOver.N_RestartButton = normal[0];
        GameOver.N_HomeButton = normal[1];
        GameOver.N_BonusButton = normal[2];
        GameOver.N_GarageButton = normal[3];
        GameOver.N_LoginButton = normal[4];
        GameOver.ChaosFrame = Obj("ChaosFrame", GameOver.transform);
        // Only the normal frame is active at load.
        GameOver.ChaosFrame.SetActive(false);
        Button[] chaos = Buttons(GameOver.ChaosFrame.transform, "Restart", "Home", "Bonus");
        GameOver.C_RestartButton = chaos[0];
        GameOver.C_HomeButton = chaos[1];
        GameOver.C_BonusButton = chaos[2];
        Controller_Leaderboard board = GameOver.ChaosFrame.AddComponent<Controller_Leaderboard>();
        // Five rows, each with a rank, name and score text and an icon.
        board.RankingCols = new RankingCollumn[5];
        for (int i = 0; i < 5; i++)
        {
            RankingCollumn col = board.RankingCols[i] = Add<RankingCollumn>("Rank" + i, GameOver.ChaosFrame.transform);
            col.RankText = Add<Text>("Rank", col.transform);
            col.NameText = Add<Text>("Name", col.transform);
            col.ScoreText = Add<Text>("Score", col.transform);
            col.PlayerIcon = Add<RawImage>("Icon", col.transform);
        }

        // Gas station and its fuel panel
        FuelFill = Add<Controller_UI_FuelFill>("FuelFillPanel", ui);
        Transform ff = FuelFill.transform;
        // Hidden at load; the gas station holds a direct reference to it.
        FuelFill.gameObject.SetActive(false);
        Button[] fuelButtons = Buttons(ff, "Plus", "Minus", "FullFill", "Close");
        FuelFill.PlusButton = fuelButtons[0];
        FuelFill.MinusButton = fuelButtons[1];
        FuelFill.FullFillButton = fuelButtons[2];
        FuelFill.CloseButton = fuelButtons[3];
        FuelFill.FuelFillProgressBar = Add<RectTransform>("FillBar", ff);
        FuelFill.CurrentFueProgressBar = Add<RectTransform>("CurrentBar", ff);
        FuelFill.FuelFillCostValue = Add<Text>("FullCost", ff);
        FuelFill.FuelPriceValue = Add<Text>("Price", ff);
        GasStation = Add<GasFillTrigger>("GasStation");
        GasStation.FuelFillPanel = FuelFill.gameObject;
        GasStation.transform.position = new Vector3(30, 0, -50);

        // The farm: quests, their start lines and targets
        Quests = Add<Manager_Quest>("QuestManager", null, "QuestManager");
        Game.QM = Quests;
        // Products are found by the tag "Product", both by the truck's trigger count and by
        // Program; the collider lets them touch triggers.
        GameObject productPrefab = Host.MarkPrefab(Obj("Product", null, "Product"));
        productPrefab.AddComponent<Collider>();
        productPrefab.AddComponent<Rigidbody>();
        Transform targets = Obj("Targets").transform;
        // This quest is added first, so it has index 0 and quest ID 1, the one Program starts. Its
        // start line and its target are 100 m apart along z.
        Target = Quest("Deliver Wheat", Building.BuildingType.SHOP, new Vector3(0, 0, 0), new Vector3(0, 0, 100), productPrefab, targets);
        // The target shows the parking panel on entry and the complete panel after parking, so it
        // gets both references.
        Target.ParkingPanel = ParkingPanel;
        Target.QuestCompletePanel = QuestComplete.gameObject;
        // Quest ID 2, with 150 m from its start line to its target.
        Controller_Building_Target second = Quest("Deliver Corn", Building.BuildingType.WINDMILL, new Vector3(50, 0, 0), new Vector3(50, 0, 150), productPrefab, targets);
        second.ParkingPanel = ParkingPanel;
        second.QuestCompletePanel = QuestComplete.gameObject;
        FarmController farm = Add<FarmController>("Farm");
        farm.TargetController = targets.gameObject;
        farm.FarmGarage = Obj("FarmGarage");
        farm.RoadBarriers = new[] { Obj("RoadBarrier") };
        farm.CoinContainer = Obj("Coins");

        Game.TruckPrefabs = Trucks;
    }

    /// <summary>
    /// Creates one quest with fixed figures, a start point with two waypoints 5 and 10 m ahead
    /// along z, and a target building. It appends the quest to Quests, so a quest's ID is its
    /// position in the list plus one.
    /// </summary>
    static Controller_Building_Target Quest(string name, Building.BuildingType building, Vector3 start, Vector3 target, GameObject product, Transform targets)
    {
        // Every quest gets the same delivery count, rewards and star times; only the name,
        // building and positions vary.
        QuestData quest = new QuestData { QuestName = name, DeliveryCount = 3, MoneyReward = 900, TimeReward = 30, ProductPrefab = product, productToPickUp = Products.ProductType.WHEAT, TimeFor3Stars = 60, TimeFor2Stars = 90, TimeFor1Stars = 120 };
        GameObject startPoint = Obj(name + " Start");
        startPoint.transform.position = start;
        startPoint.AddComponent<LineRenderer>();
        // Game must already exist here, since the start point joins its list.
        Game.StartPoints.Add(startPoint.AddComponent<Controller_LineRenderer>());
        Obj("WayPoint1", startPoint.transform).transform.position = start + new Vector3(0, 0, 5);
        Obj("WayPoint2", startPoint.transform).transform.position = start + new Vector3(0, 0, 10);
        quest.QuestStartPosition = startPoint.transform;
        // The building's object is named by the enum value, such as SHOP.
        Controller_Building_Target building_target = Add<Controller_Building_Target>(building.ToString(), targets);
        building_target.buildingType = building;
        // The collider lets the truck's entry reach OnTriggerEnter.
        building_target.gameObject.AddComponent<Collider>();
        building_target.transform.position = target;
        // The target's delivery check compares this transform with its own, so this link decides
        // which building ends the quest.
        quest.Target = building_target.transform;
        Quests.Quests.Add(quest);
        return building_target;
    }

    // The Garage: the ramp with the trucks, their cards, the buy and upgrade panels with the upgrade
    // window's rows, and the ramp's rotate and zoom buttons.
    static void GarageScene()
    {
        Add<Camera>("Main Camera", null, "MainCamera").transform.position = new Vector3(0, 3, -7);
        Garage = Add<Controller_Garage>("GarageController");
        Garage.Ramp = Obj("Ramp");
        Garage.TruckPrefabs = Trucks;
        Transform ui = Obj("Canvas").transform;
        // Each card gets owned and selected marks, which CheckTruck switches from PlayerPrefs, and
        // is listed in the garage's container.
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i] = Add<Controller_TruckContainer>("Truck" + i, ui);
            Cards[i].OwnedMark = Obj("Owned", Cards[i].transform);
            Cards[i].SelectedMark = Obj("Selected", Cards[i].transform);
            Garage.TruckUIContainer.Add(Cards[i].gameObject);
        }
        Buy = Add<Garage_Truck_Buy>("BuyPanel", ui);
        Buy.BuyValueText = Add<Text>("Price", Buy.transform);
        Garage.BuyPanel = Buy.gameObject;
        Upgrade = Add<Garage_Truck_Upgrade>("UpgradePanel", ui);
        // Ten bar images under the upgrade panel.
        Upgrade.UpgradeBars = Bars(Upgrade.transform);
        Garage.UpgradePanel = Upgrade.gameObject;
        Upgrade.UpgradeWindow = Add<Controller_UpgradeWindow>("UpgradeWindow", ui).gameObject;
        for (int i = 0; i < Parts.Length; i++)
        {
            Parts[i] = Add<TruckUpgradeParts>("Part" + i, Upgrade.UpgradeWindow.transform);
            // Index i becomes upgrade part i.
            Parts[i].UpgradePart = (TruckUpgradeParts.UpgradeParts)i;
            Parts[i].LevelBar = Add<Controller_UpgradeLevelBar>("Bar", Parts[i].transform);
            // The ten images become children of the level bar's object.
            Bars(Parts[i].LevelBar.transform);
        }
        Left = Add<Controller_UI_RampRotator>("RotateLeft", ui);
        Right = Add<Controller_UI_RampRotator>("RotateRight", ui);
        // Only Right is set here; Left keeps the enum's default value.
        Right.ButtonType = Controller_UI_RampRotator.ButtonTypes.DIRECTION_RIGHT;
        // One clip object serves both buttons.
        Left.RampRotationSound = Right.RampRotationSound = new AudioClip();
        ZoomOut = Add<Controller_UI_RampZoom>("ZoomOut", ui);
    }

    static Image[] Bars(Transform parent)
    {
        // Always ten images, named Bar0 to Bar9.
        Image[] bars = new Image[10];
        for (int i = 0; i < bars.Length; i++) bars[i] = Add<Image>("Bar" + i, parent);
        return bars;
    }

    // The stock truck: body, two axles of wheel colliders with their visuals, tail lights, and the load bed
    // where the products spawn.
    public static GameObject Truck()
    {
        GameObject truck = Host.MarkPrefab(Obj("Truck"));
        truck.AddComponent<Rigidbody>().mass = 1000;
        truck.AddComponent<Collider>();
        CentreOfMass com = truck.AddComponent<CentreOfMass>();
        com.COM = Obj("COM", truck.transform).transform;
        // CentreOfMass takes the centre of mass from this child, 0.5 below the body's origin.
        com.COM.localPosition = new Vector3(0, -0.5f, 0);
        CarController car = truck.AddComponent<CarController>();
        // CarController picks an entry by rounding currentRpm / maxRpm times 3. A ratio of 0.5
        // gives 1.5 + 0.5 = 2, which is 1200; a ratio of 1.0 gives 3.5, cut to 3, which is 1000.
        // That power is then scaled by throttle, turbine and gear.
        car.engine.powerArray = new float[] { 0, 800, 1200, 1000 };
        car.turbine.startRpm = 1500;
        car.lighting.rearLeft = Add<Light>("RearLeft", truck.transform);
        car.lighting.rearRight = Add<Light>("RearRight", truck.transform);
        for (int i = 0; i < 2; i++)
        {
            // Axle 0 steers and axle 1 drives; without AWD, CarController sends all torque to the
            // one motor axle, half to each wheel.
            AxleInfo axle = new AxleInfo { steering = i == 0, motor = i == 1, steerCoeff = 1 };
            // 2 - 4 * i puts axle 0 at z = 2 and axle 1 at z = -2, with the wheels at x = -1 and
            // 1.
            axle.leftWheel = Wheel(truck, new Vector3(-1, 0, 2 - 4 * i));
            axle.rightWheel = Wheel(truck, new Vector3(1, 0, 2 - 4 * i));
            car.axleInfos.Add(axle);
        }
        // The load bed sits 1.5 up and 1 back from the truck's origin.
        Add<Controller_ProductSpawner>("LoadBed", truck.transform).transform.localPosition = new Vector3(0, 1.5f, -1);
        return truck;
    }

    static WheelInfo Wheel(GameObject truck, Vector3 place)
    {
        // The collider and the visual are separate children, and only the collider is placed.
        // CarController moves the visual to the collider's world pose on each FixedUpdate.
        WheelInfo wheel = new WheelInfo { collider = Add<WheelCollider>("WheelCollider", truck.transform), visual = Obj("Wheel", truck.transform).transform };
        wheel.collider.transform.localPosition = place;
        return wheel;
    }
}
