using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Garage scene as Unity would load it: the ramp with the trucks, their cards, the buy and upgrade
/// panels with the upgrade window's rows, and the ramp's rotate and zoom buttons.
/// </summary>
public static class GarageScene
{
    public static Controller_Garage Garage;
    public static Controller_TruckContainer[] Cards = new Controller_TruckContainer[2];
    public static Garage_Truck_Buy Buy;
    public static Garage_Truck_Upgrade Upgrade;
    public static TruckUpgradeParts[] Parts = new TruckUpgradeParts[5];
    public static Controller_UI_RampRotator Left, Right;
    public static Controller_UI_RampZoom ZoomOut;

    public static void Build()
    {
        Scenes.Add<Camera>("Main Camera", null, "MainCamera").transform.position = new Vector3(0, 3, -7);
        Garage = Scenes.Add<Controller_Garage>("GarageController");
        Garage.Ramp = Scenes.Obj("Ramp");
        Garage.TruckPrefabs = new List<GameObject> { Scenes.Truck(), Scenes.Truck() };
        Transform ui = Scenes.Obj("Canvas").transform;
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i] = Scenes.Add<Controller_TruckContainer>("Truck" + i, ui);
            Cards[i].OwnedMark = Scenes.Obj("Owned", Cards[i].transform);
            Cards[i].SelectedMark = Scenes.Obj("Selected", Cards[i].transform);
            Garage.TruckUIContainer.Add(Cards[i].gameObject);
        }
        Buy = Scenes.Add<Garage_Truck_Buy>("BuyPanel", ui);
        Buy.BuyValueText = Scenes.Add<Text>("Price", Buy.transform);
        Garage.BuyPanel = Buy.gameObject;
        Upgrade = Scenes.Add<Garage_Truck_Upgrade>("UpgradePanel", ui);
        Upgrade.UpgradeBars = Bars(Upgrade.transform);
        Garage.UpgradePanel = Upgrade.gameObject;
        Upgrade.UpgradeWindow = Scenes.Add<Controller_UpgradeWindow>("UpgradeWindow", ui).gameObject;
        for (int i = 0; i < Parts.Length; i++)
        {
            Parts[i] = Scenes.Add<TruckUpgradeParts>("Part" + i, Upgrade.UpgradeWindow.transform);
            Parts[i].UpgradePart = (TruckUpgradeParts.UpgradeParts)i;
            Parts[i].LevelBar = Scenes.Add<Controller_UpgradeLevelBar>("Bar", Parts[i].transform);
            Bars(Parts[i].LevelBar.transform);
        }
        Left = Scenes.Add<Controller_UI_RampRotator>("RotateLeft", ui);
        Right = Scenes.Add<Controller_UI_RampRotator>("RotateRight", ui);
        Right.ButtonType = Controller_UI_RampRotator.ButtonTypes.DIRECTION_RIGHT;
        Left.RampRotationSound = Right.RampRotationSound = new AudioClip();
        ZoomOut = Scenes.Add<Controller_UI_RampZoom>("ZoomOut", ui);
    }

    static Image[] Bars(Transform parent)
    {
        Image[] bars = new Image[10];
        for (int i = 0; i < bars.Length; i++) bars[i] = Scenes.Add<Image>("Bar" + i, parent);
        return bars;
    }
}
