/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchor points,
 * offset by a pixel amount. Every overload forwards to DoScreenPlacement. A missing offset becomes
 * zero, and a missing camera becomes Camera.main, which needs a camera tagged MainCamera. The
 * private method turns the pixel point into world space at the object's depth and assigns the
 * result as the position.
 */
using UnityEngine;

public static class ScreenPlacementExtension {
	
	/// <summary>
	/// Overload with neither offset nor camera; same as passing Vector2.zero and Camera.main.
	/// </summary>
	public static void ScreenPlacement(this GameObject target, ScreenPosition position){
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position){
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera){
		
		Vector3 destination = Vector3.zero;
		// Depth is object z minus camera z; a camera at z -10 and an object at 0 give 10. For an
		// unrotated camera looking along +z, the point stays in the object's own z plane.
		float distanceBetweenCameraAndObject = -renderingCamera.transform.position.z+ target.position.z;
		
		// Any position without a case leaves destination at Vector3.zero and moves the object to
		// the world origin.
		switch(position){
		case ScreenPosition.UpperLeft:			
			destination = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,
			                                                             Screen.height-pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;		
		case ScreenPosition.UpperMiddle:			
			// For the middle column x is added, so a positive x moves the object right of center.
			// Screen.width/2 is integer division, so a width of 801 gives 400.
			destination =   renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2)+pixelsFromEdge.x,
			                                                               Screen.height-pixelsFromEdge.y,
			                                                               distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.UpperRight:
			// On the right column x is subtracted, so a positive x moves the object inward; at
			// 800x600, an offset of (20,10) gives pixel (780,590).
			destination = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x,
			                                                             Screen.height-pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.Left:
			// In the middle row y is subtracted, so a positive y moves the object below center.
			destination = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,
			                                                             (Screen.height/2)-pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.Middle:
			destination = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2)+pixelsFromEdge.x,
			                                                             (Screen.height/2)-pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.Right:
			destination = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x,
			                                                             (Screen.height/2)-pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.LowerLeft:
			// In the lower row y is added, so a positive y moves the object up from the bottom
			// edge.
			destination = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,
			                                                             pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.LowerMiddle:
			destination = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width/2)+pixelsFromEdge.x,
			                                                             pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
			
		case ScreenPosition.LowerRight:
			destination = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width)-pixelsFromEdge.x,
			                                                             pixelsFromEdge.y,
			                                                             distanceBetweenCameraAndObject));
			break;
		}
		
		// On a Transform, .transform returns the same object; only the position changes, not the
		// rotation or scale.
		target.transform.position = destination;
		
	}
	
}
