using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time, each on a fresh stand-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected const float Frame = 0.02f;

    protected GameTest()
    {
        Host.Reset();
        Controller_UI_INPUT.HorizontalInput = Controller_UI_INPUT.VerticalInput = 0;
        Controller_UI_INPUT.AWD_Active = false;
        Controller_UI_Fuel.FuelStatus = 1;
        Scenes.Register();
    }

    /// <summary>Loads a scene at the end of a frame, then runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Step(Frame);
        Host.Step(Frame);
    }

    protected static GameObject Truck { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected static CarController Car { get { return Truck.GetComponent<CarController>(); } }
    protected static bool Logged(string text) { return Host.Log.Exists(line => line.Contains(text)); }

    /// <summary>A quest in the Game scene, started with Play, its products spawned.</summary>
    protected static QuestData StartQuest()
    {
        Load("Game");
        Scenes.QuestPanel.PlayButton.onClick.Invoke();
        Host.Run(1.2f);
        return Scenes.Game.SelectedQuest;
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual, float within = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", was " + actual);
    }
}
