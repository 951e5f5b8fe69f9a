/*
 * Turns NGUI press and drag callbacks on a card into C# events carrying the card. A press records
 * the touch's world point, and each drag reports the offset from that point. The owning PlayCard
 * is found lazily and cached.
 */
using UnityEngine;

public class PlayCardController : MonoBehaviour
{
	public delegate void EventDrag(PlayCard actor, float delta_x, float delta_y);
	public delegate void EventPadPress(PlayCard actor, bool pressed);
	
	Vector3 userInitTouchPos;
	
	public event EventPadPress E_PadPress;
	public event EventDrag E_PadDrag;
	
	PlayCard _PlayCard;
	PlayCard PCard
	{
		get { return GetPlayCard(); }
	}
	PlayCard GetPlayCard()
	{
		if (_PlayCard == null)
		{
			_PlayCard = GetComponent<PlayCard>();
		}
		
		return _PlayCard;
	}
	
	/// <summary>
	/// Both press and release raise E_PadPress; only a press updates the start point.
	/// </summary>
	public void OnPress(bool pressed)
	{
		if (pressed)
		{
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float distance = 0;
			// Distance 0 takes the ray's origin, which is the touch's world point on the camera; z
			// is zeroed.
			Vector3 pos = ray.GetPoint(distance);
			pos.z = 0;
			
			userInitTouchPos = pos;
		}
		
		if (E_PadPress != null)
			E_PadPress(PCard, pressed);	
	}
	
	void OnDrag(Vector2 delta)
	{
		Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		float distance = 0;
		Vector3 pos = ray.GetPoint(distance);
		
		// The offset is measured from the press point rather than taken from the delta argument.
		Vector3 target_delta = pos - userInitTouchPos;
		
		if (E_PadDrag != null)
			E_PadDrag(PCard, target_delta.x, target_delta.y);
	}
}
