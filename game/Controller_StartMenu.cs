using UnityEngine;

/// <summary>
/// The main menu's controller, tagged "MenuController": starts the free drive or a quest in the Game scene.
/// </summary>
public class Controller_StartMenu : MonoBehaviour
{
    public void StartFreeModGame()
    {
        StartGame(0);
    }

    /// <summary>
    /// Quest 1 is always open; the others once a finished quest opened them.
    /// </summary>
    public void StartQuest(int QuestID)
    {
        if (QuestID == 1 || PlayerPrefs.GetInt("Quest_" + QuestID + "_Opened", 0) == 1)
        {
            StartGame(QuestID);
        }
    }

    void StartGame(int QuestID)
    {
        PlayerPrefs.SetInt("StartedQuest", QuestID);
        PlayerPrefs.Save();
        Application.LoadLevel("Game");
    }
}
