/*
 * Each frame moves this UI element into place, with zero offsets, when both the rating and Google
 * Plus rewards are marked earned and its Panel child has at least one child; otherwise it shifts
 * the element 1000 units to the right. The context-menu items set or clear both flags.
 */
using UnityEngine;

public class AppPromotionController : MonoBehaviour {
	RectTransform RT;

	void Start () {
		RT=GetComponent<RectTransform>();
	}

	void Update () {
		
		if(PlayerPrefs.GetInt("RatingRewardEarned",0)==1&&PlayerPrefs.GetInt("GooglePlusRewardEarned",0)==1&&transform.FindChild("Panel").childCount>=1){
			
			RT.offsetMin=new Vector2(0,0);
			RT.offsetMax=new Vector2(0,0);
			
		} else {
			RT.offsetMin=new Vector2(1000,0);
			RT.offsetMax=new Vector2(1000,0);
		}

	}

	[ContextMenu("Activate Test")]
	public void activateTest(){
		
		PlayerPrefs.SetInt("RatingRewardEarned",1);					
		PlayerPrefs.SetInt("GooglePlusRewardEarned",1);					
		
	}
	
	[ContextMenu("Deactivate Test")]
	public void deactivateTest(){
		PlayerPrefs.SetInt("RatingRewardEarned",0);					
		PlayerPrefs.SetInt("GooglePlusRewardEarned",0);	
	}	

}
