/*
 * Turns NGUI press and drag messages on a grid cell into events that carry the cell's
 * AStarNodeActor. A press records the world point under the touch, and each drag reports how far
 * the touch has moved from that point, so OnPress must see a press before drag offsets mean
 * anything.
 */
using UnityEngine;  

public class AStarNodeController : MonoBehaviour {
  public delegate void EventPadPress(AStarNodeActor actor, bool pressed);
  public event EventPadPress E_PadPress;
  
  public delegate void EventDrag(AStarNodeActor actor, float delta_x, float delta_y);
  public event EventDrag E_PadDrag;
  
  #region Fields
  private Vector3 userInitTouchPos;
  private AStarNodeActor _nodeActor;
  #endregion
  
  #region Property
  private AStarNodeActor NodeActor { 
    get { return GetNodeActor(); }
  }
  #endregion
  
  #region Function 
  private AStarNodeActor GetNodeActor() {
    if(_nodeActor == null) 
      _nodeActor = GetComponent<AStarNodeActor>();

    return _nodeActor;
  }
  
  public void OnPress(bool pressed) {    
    if(pressed) {
      Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
      float distance = 0.0f;
      // Distance 0 gives the ray's origin, which is the touch position on the camera plane; z is
      // then flattened.
      Vector3 point = ray.GetPoint(distance);
      point.z = 0.0f;
      userInitTouchPos = point;
    }
    if(E_PadPress != null)
      E_PadPress(NodeActor, pressed);    
  }  
  
  private void OnDrag(Vector2 delta) {
    Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
    float distance = 0.0f;
    Vector3 point = ray.GetPoint(distance);
    Vector3 diffPoint = point - userInitTouchPos;

    if(E_PadDrag != null)
      E_PadDrag(NodeActor, diffPoint.x, diffPoint.y);       
  }    
  #endregion
}  
