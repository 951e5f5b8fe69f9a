/*
 * Turns touches on this pad into events: a press records where the touch starts in world space,
 * and each drag reports how far the current touch has moved in x and y from that start.
 */
using UnityEngine;

public class UITablePad : MonoBehaviour {
	
	public delegate void EventPadPress(bool pressed);
	public  event  EventPadPress E_PadPress;
	
	public delegate void EventDrag(float x, float y);
	public  event  EventDrag E_PadDrag;
	
	/// <summary>
	/// Set only when a press begins, so every drag measures from the latest press.
	/// </summary>
	private Vector3 userInitTouchPos; //world coordinates
	
	public void OnPress(bool pressed)
	{
		if(pressed)
		{
			Ray mouseRay = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
				Vector3 curWorldPos = mouseRay.GetPoint(0);
				curWorldPos.z = 0;
				userInitTouchPos = curWorldPos;
		}
		
		if(E_PadPress!=null)
			E_PadPress(pressed);
	}
	
	void OnDrag(Vector2 delta)
	{
		Ray mouseRay = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		Vector3 curWorldPos = mouseRay.GetPoint(0);
		
		// Worked example: a start of (1,2) and a current point of (3,5) give an offset of (2,3).
		Vector3 dragVec = curWorldPos - userInitTouchPos;
		
		if(E_PadDrag!=null)
			E_PadDrag(dragVec.x,dragVec.y);
	}
}
