/*
 * Plays one scripted run through the scenes that Scenes registers: it boots, starts quest 1 from
 * the menu, presses play, loads the spawned products by sending the truck its trigger message, and
 * moves the truck and its load to the target by hand. It then parks there and reads the quest
 * complete panel. Most readings follow a Host.Step or Host.Run, so the game's per-frame code has
 * run before a value is read. PlayerPrefs carries the state across scene loads: StartedQuest, the
 * stars, the money and the opened quests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for one run of the game, from the boot object to the end of the
/// first quest, and prints what the game computed at each step, read from its objects.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per step for every Host call and for the drive loop, so 50 steps make one second.
    /// </summary>
    const float Frame = 0.02f;

    public static int Main()
    {
        Scenes.Register();
        Application.LoadLevel("Boot");
        Host.Step(Frame);
        Host.Run(3.1f, Frame);
        Print("scene after the boot", Application.loadedLevelName);
        Print("UserMoney before", PlayerPrefs.GetInt("UserMoney"));

        // Quest 1 passes StartQuest's check without any opened key. The call stores StartedQuest
        // 1, which the target's delivery check reads later, and loads the Game scene.
        Scenes.Menu.StartQuest(1);
        Host.Run(0.5f, Frame);
        Controller_QuestPanel panel = Scenes.QuestPanel;
        Print("scene", Application.loadedLevelName);
        Print("quest panel", panel.QuestName.text + ", " + panel.ProductCount.text + " x " + panel.ProductName.text + " to " + panel.BuildingName.text
            + ", stars at " + panel.StarTimer_3.text + " / " + panel.StarTimer_2.text + " / " + panel.StarTimer_1.text + ", reward " + panel.MoneyReward.text);

        panel.PlayButton.onClick.Invoke();
        Host.Run(1.2f, Frame);
        GameObject truck = GameObject.FindGameObjectWithTag("Player");
        GameObject[] products = GameObject.FindGameObjectsWithTag("Product");
        Print("truck at the quest start", truck.transform.position);
        Print("products spawned", products.Length);
        // The physics engine: the products land on the load bed's trigger.
        foreach (GameObject product in products) truck.SendMessage("OnTriggerEnter", product.GetComponent<Collider>());
        // One frame lets Controller_UI_Freight copy the count, raised by those trigger messages,
        // into its text.
        Host.Step(Frame);
        Print("freight count", Scenes.Freight.text);

        // Hold the throttle while the physics engine moves the truck, with its load, to the target.
        CarController car = truck.GetComponent<CarController>();
        Vector3 from = truck.transform.position, to = Scenes.Target.transform.position;
        const float driveTime = 20f;
        // The body's velocity matches the scripted motion, so the speedometer, which reads it,
        // shows the drive; a 100 m gap gives 5 m/s.
        truck.GetComponent<Rigidbody>().velocity = (to - from) / driveTime;
        for (float t = 0; t < driveTime; t += Frame)
        {
            Scenes.Controls.SpeedUP();
            // Each frame moves one thousandth of the gap (0.02 / 20), so about 1000 frames cover
            // it. The products move by the same step, so they keep their place on the bed.
            Vector3 step = (to - from) * (Frame / driveTime);
            truck.transform.position += step;
            foreach (GameObject product in products) product.transform.position += step;
            Host.Step(Frame);
            // True when t is less than one frame past a multiple of 5 s, which gives about four
            // readings, near 0, 5, 10 and 15 s.
            if (Mathf.Repeat(t, 5f) < Frame)
                Print("driving", "at " + truck.transform.position + ", rpm " + car.engine.currentRpm.ToString("F0") + ", fuel " + car.fuel.CurrentFuelValue.ToString("F2")
                    + ", gauge " + (Controller_UI_Fuel.FuelStatus * 100).ToString("F1") + " %, speedometer " + Scenes.Speed.text);
        }
        truck.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // Parking starts only if the target's delivery check passes, and that check needs the
        // freight count above zero.
        Scenes.Target.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
        Host.Run(1.5f, Frame);
        // ParkingTime is 3 s, so after 1.5 s the truck is still parking; the next 2 s pass the
        // limit and the complete panel shows.
        Print("parking", Scenes.ParkingPanel.activeSelf ? Scenes.Parking.text + " left" : "not parking");
        Host.Run(2f, Frame);
        Controller_QuestCompletePanel complete = Scenes.QuestComplete;
        Print("quest complete panel", complete.gameObject.activeSelf ? complete.QuestName.text : "not shown");
        Print("quest time", complete.QuestCompleteTime.text);
        // The sum of the three star keys for quest 1.
        Print("stars saved", PlayerPrefs.GetInt("Quest_1_Star_1") + PlayerPrefs.GetInt("Quest_1_Star_2") + PlayerPrefs.GetInt("Quest_1_Star_3"));
        Host.Run(6f, Frame);
        Print("reward", complete.QuestRewardMoney.text);
        Print("next quest opened", PlayerPrefs.GetInt("Quest_2_Opened") == 1);
        Print("UserMoney after", PlayerPrefs.GetInt("UserMoney"));
        return 0;
    }

    static void Print(string what, object value)
    {
        Console.WriteLine("== " + what + ": " + value);
    }
}
