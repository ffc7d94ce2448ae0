using UnityEngine;

/// <summary>
/// One delivery quest as set up in the Inspector: where it starts and ends, what it carries and the
/// times for its stars. QuestTimer and the three flags are its state while it runs.
/// </summary>
[System.Serializable]
public class QuestData
{
    public string QuestName;
    public float QuestTimer;
    public bool QuestStarted;
    public bool QuestEnded;
    public bool productLoadingFinished;
    public Transform Target;
    public Transform QuestStartPosition;
    public int DeliveryCount;
    public GameObject ProductPrefab;
    public int MoneyReward;
    public float TimeFor3Stars;
    public float TimeFor2Stars;
    public float TimeFor1Stars;
    public Sprite ProductImage;
    public Sprite BuildingImage;
    public Products.ProductType productToPickUp;
    public int TimeReward;
}
