using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds every quest of the Game scene; its object is tagged "QuestManager".
/// </summary>
public class Manager_Quest : MonoBehaviour
{
    public List<QuestData> Quests = new List<QuestData>();

    /// <summary>
    /// The index is the quest ID less one.
    /// </summary>
    public QuestData GetQuestData(int index)
    {
        return Quests[index];
    }
}
