/*
 * Exercises the Garage scene: the truck cards, buying, part upgrades, the rotating ramp and the
 * money counter. Card and button presses go straight to their pointer handlers, and ownership,
 * selection, upgrade levels and money are read from per-truck PlayerPrefs keys. Two tests then
 * load the Game scene to check that a bought or upgraded truck carries over, which depends on
 * those PlayerPrefs values surviving the Load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    [Fact]
    public void Garage_TheCardsShowTheOwnedAndSelectedTrucksAndAClickShowsTheTruckWithItsPanel()
    {
        Load("Garage");
        // The first truck starts owned and selected, and its model stands on the ramp, free only
        // to move vertically and to rotate.
        Assert.True(Scenes.Cards[0].OwnedMark.activeSelf && Scenes.Cards[0].SelectedMark.activeSelf);
        Assert.False(Scenes.Cards[1].OwnedMark.activeSelf || Scenes.Cards[1].SelectedMark.activeSelf);
        GameObject truck = Scenes.Garage.ActiveTruck;
        Assert.Same(Scenes.Garage.Ramp.transform, truck.transform.parent);
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, truck.GetComponent<Rigidbody>().constraints);
        Assert.True(Scenes.Upgrade.gameObject.activeSelf);
        Assert.False(Scenes.Buy.gameObject.activeSelf);
        Assert.True(Logged("Analytics: view TG_Garage"));

        // Clicking an unowned card destroys the shown truck by the next frame, offers the new one
        // for 5000, and leaves the selection on truck 0.
        Scenes.Cards[1].OnPointerClick(null);
        Host.Step(Frame);
        Assert.True(truck == null);
        Assert.True(Scenes.Buy.gameObject.activeSelf);
        Assert.False(Scenes.Upgrade.gameObject.activeSelf);
        Assert.Equal("5000", Scenes.Buy.BuyValueText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedTruckID"));
        Assert.True(Scenes.Cards[0].SelectedMark.activeSelf);
    }

    [Fact]
    public void BuyingATruck_OwnsAndSelectsItWithEnoughMoneyAndOpensTheMoneyDialogWithout()
    {
        Load("Garage");
        PlayerPrefs.SetInt("UserMoney", 4000);
        Scenes.Cards[1].OnPointerClick(null);
        // 4000 against 5000 buys nothing and the dialog names the $1000 gap; answering YES goes to
        // the Shop.
        Scenes.Buy.OnPointerClick(null);
        Assert.True(Logged("Dialog: Not enough Money!: Price: $5000\nYou need $1000 more."));
        Assert.Equal(4000, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("Truck_L_1_Owned"));
        AndroidDialog.Shown.Answer(AndroidDialogResult.YES);
        Host.Step(Frame);
        Assert.Equal("Shop", Application.loadedLevelName);

        Load("Garage");
        PlayerPrefs.SetInt("UserMoney", 6000);
        Scenes.Cards[1].OnPointerClick(null);
        // With 6000 the purchase takes 5000, owns and selects truck 1, and moves the selected mark
        // off card 0.
        Scenes.Buy.OnPointerClick(null);
        Assert.Equal(1000, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedTruckID"));
        Assert.True(Scenes.Upgrade.gameObject.activeSelf);
        Assert.True(Scenes.Cards[1].OwnedMark.activeSelf && Scenes.Cards[1].SelectedMark.activeSelf);
        Assert.False(Scenes.Cards[0].SelectedMark.activeSelf);

        // The bought truck drives in the Game scene.
        PlayerPrefs.SetInt("StartedQuest", 0);
        Load("Game");
        // The bought truck gets rear torque in the Game scene.
        Controller_UI_INPUT.HorizontalInput = 1;
        Host.Run(0.2f);
        Assert.True(Car.axleInfos[1].torque > 0);
    }

    [Fact]
    public void UpgradingAPart_TakesTheMoneyUpToLevelTenLightsTheBarsAndAppliesInTheGame()
    {
        Load("Garage");
        PlayerPrefs.SetInt("UserMoney", 2500);
        Scenes.Upgrade.OnPointerClick(null);
        TruckUpgradeParts engine = Scenes.Parts[0];
        // Each engine level costs 1000 here: two clicks take 2500 down to 500, and a third falls
        // $500 short.
        engine.OnPointerClick(null);
        engine.OnPointerClick(null);
        Assert.Equal(500, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal(2, PlayerPrefs.GetInt("Truck_L_0_Upgrade_ENGINE"));
        // Level 2 lights bar 1 and leaves bar 2 black.
        Assert.Equal(Color.yellow, engine.LevelBar.LevelBars[1].color);
        Assert.Equal(Color.black, engine.LevelBar.LevelBars[2].color);
        engine.OnPointerClick(null);
        Assert.Equal(2, PlayerPrefs.GetInt("Truck_L_0_Upgrade_ENGINE"));
        Assert.True(Logged("You need $500 more."));

        PlayerPrefs.SetInt("Truck_L_0_Upgrade_ENGINE", 10);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_WHEELS", 10);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_FUELTANK", 5);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_WEIGHT", 4);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_TRANSMISSION", 10);
        PlayerPrefs.SetInt("UserMoney", 100000);
        // Level 10 is the top, so a further click neither raises it nor charges.
        engine.OnPointerClick(null);
        Assert.Equal(10, PlayerPrefs.GetInt("Truck_L_0_Upgrade_ENGINE"));
        Assert.Equal(100000, PlayerPrefs.GetInt("UserMoney"));
        Host.Step(Frame);
        // 39 levels over five parts score 7: seven bars light.
        Assert.Equal(Color.green, Scenes.Upgrade.UpgradeBars[6].color);
        Assert.Equal(Color.gray, Scenes.Upgrade.UpgradeBars[7].color);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_FUELTANK", 10);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_WEIGHT", 10);
        Host.Step(Frame);
        // With all five parts at 10, the sum of 50 scores 10 and the last bar lights.
        Assert.Equal(Color.green, Scenes.Upgrade.UpgradeBars[9].color);
        // Two parts are set back so the Game load below sees mixed levels.
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_FUELTANK", 5);
        PlayerPrefs.SetInt("Truck_L_0_Upgrade_WEIGHT", 4);

        PlayerPrefs.SetInt("StartedQuest", 0);
        Load("Game");
        CarController car = Car;
        // The spawned truck carries the upgrades: power 1300, max rpm 3600, tank 125, a burn of
        // 0.297 against the 0.33 base, mass 800 and wheel slip 0.2. The prefab in Scenes.Trucks
        // keeps power 1000, so only the instance changes.
        Assert.Equal(1300, car.engine.powerArray[3], 2);
        Assert.Equal(3600, car.engine.maxRpm, 2);
        Assert.Equal(0.2f, car.axleInfos[0].leftWheel.collider.forwardFriction.extremumSlip, 4);
        Assert.Equal(125, car.fuel.CurrentFuelValue, 3);
        Assert.Equal(0.297f, car.fuel.FuelUsingProRPM, 4);
        Assert.Equal(800, Truck.GetComponent<Rigidbody>().mass, 2);
        Assert.Equal(1000, Scenes.Trucks[0].GetComponent<CarController>().engine.powerArray[3]);
    }

    [Fact]
    public void Ramp_RotatesWithItsSoundAndTheCameraZooms()
    {
        Load("Garage");
        Host.Run(0.6f);
        Controller_UI_RampRotator left = Scenes.Left;
        // Both rotate buttons share one AudioSource, and pressing starts the ramp sound on loop.
        Assert.Same(left.AS, Scenes.Right.AS);
        left.OnPointerDown(null);
        Assert.True(left.AS.isPlaying && left.AS.loop);
        Assert.Same(left.RampRotationSound, left.AS.played[0]);
        Host.Run(1f);
        // Holding for 1 s turns the ramp to 25 degrees of yaw, and after release the sound stops.
        left.OnPointerUp(null);
        Host.Run(1f);
        Assert.False(left.AS.isPlaying);
        Vector3 forward = Scenes.Garage.Ramp.transform.forward;
        Assert.Equal(25, System.Math.Atan2(forward.x, forward.z) * 180 / System.Math.PI, 1);

        // Zoom out brings the camera to (0, 4, -9) after 1 s and to (0, 6, -10) after 3 s.
        Scenes.ZoomOut.OnPointerDown(null);
        Host.Run(1f);
        AssertNear(new Vector3(0, 4, -9), Camera.main.transform.position);
        Host.Run(2f);
        AssertNear(new Vector3(0, 6, -10), Camera.main.transform.position);
    }

    [Fact]
    public void MoneyDisplay_CountsToTheSavedBalanceInStepsWithTheCoinSounds()
    {
        // A bare Text gets the counter; after two frames it shows 100 on its way to the saved 600.
        Controller_UserMoney money = Scenes.Add<Text>("Money").gameObject.AddComponent<Controller_UserMoney>();
        money.UserMoneyText = money.GetComponent<Text>();
        money.AS = money.gameObject.AddComponent<AudioSource>();
        money.CoinPlus = new AudioClip();
        money.CoinMinus = new AudioClip();
        PlayerPrefs.SetInt("UserMoney", 600);
        Host.Step(Frame);
        Host.Step(Frame);
        Assert.Equal("100", money.UserMoneyText.text);
        // It reaches 600 within 0.6 s, playing only the rising coin sound, and a drop to 300
        // counts down and ends on the falling sound.
        Host.Run(0.6f);
        Assert.Equal("600", money.UserMoneyText.text);
        Assert.Contains(money.CoinPlus, money.AS.played);
        Assert.DoesNotContain(money.CoinMinus, money.AS.played);

        // A fall right after a rise counts down with its own sound.
        PlayerPrefs.SetInt("UserMoney", 300);
        Host.Run(1.1f);
        Assert.Equal("300", money.UserMoneyText.text);
        Assert.Same(money.CoinMinus, money.AS.played[money.AS.played.Count - 1]);
    }
}
