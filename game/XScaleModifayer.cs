/*
 * Rescales the object so the width reported by PreviewScreenUtil.getObjectBounds equals XMaxSize
 * percent of the screen width. It runs once in Awake and, unless calulateStartOnly is set, every
 * FixedUpdate. With scaleDownOnly, narrower objects are left as they are.
 */
using UnityEngine;
public class XScaleModifayer : MonoBehaviour {
	public float XMaxSize=10f;
	public bool scaleDownOnly=false;	
	public bool calulateStartOnly=false;
	// Use this for initialization
	void Awake () {
		Calculate ();
	}
	
	void FixedUpdate () {		
		if(calulateStartOnly==false){
			Calculate();
		}		
	}
	public void Calculate(){
		Rect objectDimentionInPixel =PreviewScreenUtil.getObjectBounds(gameObject);		
		float xMaxSizedInPixel =((Screen.width/100.0f)*XMaxSize);		
		if(objectDimentionInPixel.width<xMaxSizedInPixel&&scaleDownOnly==true){return ;}		
		// On a 1000-pixel screen, XMaxSize 10 gives 100 pixels, so a 200-pixel object has all axes
		// multiplied by 0.5.
		float calculatedScale =xMaxSizedInPixel/objectDimentionInPixel.width;
		transform.localScale*=calculatedScale;
	}
}
