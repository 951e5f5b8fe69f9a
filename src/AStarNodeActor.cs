/*
 * Visual cell of the debug grid. Setting Type picks a sprite frame, and the F, G and H text is
 * shown only for open and closed cells. The write-only score properties push numbers into the text
 * meshes. Init, run from Start and by DebugAStarMap on resets, zeroes the text and returns the
 * cell to the walkable look.
 */
using UnityEngine;

public class AStarNodeActor : MonoBehaviour {
  /// <summary>
  /// Order matters: UpdateType passes each member's position as the sprite ID, so Blue is 0 through
  /// White is 6 in the sprite collection.
  /// </summary>
  public enum NodeColor {
    Blue,
    Gray,
    Yellow,
    Red,
    Green,
    Black,
    White,
  }

  public enum NodeType
  {
    StartNode,
    GoalNode,
    Walkable,
    UnWalkable,
    OpenNode,
    CloseNode,
    PathNode,
  }

  #region Fields
  public int x;
  public int y;

  protected NodeType type;

  public tk2dTextMesh FTextMesh;
  public tk2dTextMesh GTextMesh;
  public tk2dTextMesh HTextMesh;

  protected tk2dSprite _DebugSprite;
  #endregion

  #region Property
  public tk2dSprite DebugSprite {
    get { return GetDebugSprite(); }
  }

  /// <summary>
  /// Looks up the first tk2dSprite on this object or its children once, then reuses the cached one.
  /// </summary>
  private tk2dSprite GetDebugSprite() {
    if(_DebugSprite == null) 
      _DebugSprite = gameObject.GetComponentInChildren(typeof(tk2dSprite)) as tk2dSprite;

    return _DebugSprite;
  }

  public int FScore {
    set {
      if(FTextMesh != null) {
        // Commit makes tk2d rebuild the mesh so the new text appears.
        FTextMesh.text = value.ToString();
        FTextMesh.Commit();
      }
    }
  }

  public int GScore {
    set {
      if(GTextMesh != null) {
        GTextMesh.text = value.ToString();
        GTextMesh.Commit();
      }
    }
  }

  public int HScore {
    set {
      if(HTextMesh != null) {
        HTextMesh.text = value.ToString();
        HTextMesh.Commit();
      }
    }
  }

  public NodeType Type {
    get { return type; }
    set {
      type = value;
      UpdateType();
    }
  }
  #endregion

  #region Function
  void Start() {
    Init();
  }
  
  public virtual void Init() {
    GScore = 0;
    HScore = 0;
    FScore = 0;

    Type = NodeType.Walkable;

    HideScore();
  }

  protected virtual void ShowScore() {
    if(GTextMesh != null) GTextMesh.gameObject.SetActive(true);
    if(HTextMesh != null) HTextMesh.gameObject.SetActive(true);
    if(FTextMesh != null) FTextMesh.gameObject.SetActive(true);
  }

  protected virtual void HideScore() {
    if(GTextMesh != null) GTextMesh.gameObject.SetActive(false);
    if(HTextMesh != null) HTextMesh.gameObject.SetActive(false);
    if(FTextMesh != null) FTextMesh.gameObject.SetActive(false);
  }

  /// <summary>
  /// Scores are hidden first so that only OpenNode and CloseNode end up with them visible; a type
  /// not listed falls back to White.
  /// </summary>
  protected void UpdateType() {
    HideScore();
    NodeColor color = NodeColor.White;

    switch(type) {
      case NodeType.StartNode:      color = NodeColor.Yellow; break;
      case NodeType.GoalNode:       color = NodeColor.Red; break;
      case NodeType.Walkable:       color = NodeColor.Black; break;
      case NodeType.UnWalkable:     color = NodeColor.Gray; break;
      case NodeType.OpenNode:       ShowScore(); color = NodeColor.Blue; break;
      case NodeType.CloseNode:      ShowScore(); color = NodeColor.Green; break;
      case NodeType.PathNode:       color = NodeColor.White; break;
    }

    DebugSprite.SetSprite((int)color);
  }

  #endregion
}  
