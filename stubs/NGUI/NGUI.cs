// Stand-in for NGUI's input camera and sprite. The host sets the touch point before it sends
// OnPress or OnDrag, as NGUI would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static Camera currentCamera = new Camera();
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public class UISprite : MonoBehaviour
{
}
