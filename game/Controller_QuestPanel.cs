/*
 * Fills the quest detail panel from a QuestData record. It shows the product, the target building,
 * the star time limits as minutes:seconds and the rewards, and binds Play to mark that quest as
 * started.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_QuestPanel : MonoBehaviour
{
	public Text QuestName;
	public Image ProductImage;
	public Text ProductName;
	public Text ProductCount;
	public Text BuildingName;
	public Image BuildingImage;
	public Text StarTimer_3;
	public Text StarTimer_2;
	public Text StarTimer_1;
	public Text MoneyReward;
	public Text TimeReward;
	public Button PlayButton;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void UpdateQuestPanel(QuestData QD)
	{
		QuestName.text = QD.QuestName;
		ProductImage.sprite = QD.ProductImage;
		ProductName.text = QD.productToPickUp.ToString();
		ProductCount.text = QD.DeliveryCount.ToString();
		BuildingImage.sprite = QD.BuildingImage;

		// The quest's Target must carry a Controller_Building_Target, whose building type supplies
		// the name.
		Controller_Building_Target CT = QD.Target.GetComponent<Controller_Building_Target>();

		BuildingName.text = CT.buildingType.ToString();
		StarTimer_3.text =  string.Format("{0:#00}:{1:00} sec.",
											(Mathf.Floor(QD.TimeFor3Stars / 60)),
											(Mathf.Floor(QD.TimeFor3Stars) % 60));
		StarTimer_2.text =  string.Format("{0:#00}:{1:00} sec.",
											(Mathf.Floor(QD.TimeFor2Stars / 60)),
											(Mathf.Floor(QD.TimeFor2Stars) % 60));
		StarTimer_1.text =  string.Format("{0:#00}:{1:00} sec.",
											(Mathf.Floor(QD.TimeFor1Stars / 60)),
											(Mathf.Floor(QD.TimeFor1Stars) % 60));
		MoneyReward.text = QD.MoneyReward.ToString();
		TimeReward.text = QD.TimeReward.ToString();

	    // Only the quest shown now starts with Play.
	    PlayButton.onClick.RemoveAllListeners();
	    PlayButton.onClick.AddListener(()=> StartQuest(QD));
	}

	public void StartQuest(QuestData QD)
	{
		// Only sets the started flag, which the product spawner checks before spawning.
		QD.QuestStarted = true;
	}
}
