/*
 * Single grid cell for AStarMap: 1-based coordinates, G/H/F scores, a parent link that AStarMap
 * follows to build the path, and a walkable flag.
 */
using UnityEngine;  

public class AStarNode {  
  #region Fields
  public int x;
  public int y;
  
  protected int _GCost;  
  protected int _HCost;  
  protected int _FCost;  
  
  public AStarNode prevNode;  

  public bool bWalkable = true;

  #endregion

  #region Property
  public int FScore {
    get { return _FCost; }
    set { _FCost = value; }
  }

  public int GScore {
    get { return _GCost; }
    set { _GCost = value; }
  }

  public int HScore {
    get { return _HCost; }
    set { _HCost = value; }
  }
  #endregion

  #region Function
  public AStarNode() {
  }

  public AStarNode(int column, int row) {
    x = column;
    y = row;
    Init();
  }

  /// <summary>
  /// Clears the scores and the parent but leaves bWalkable alone, so walls survive a search reset.
  /// </summary>
  public void Init() {
    GScore = 0;
    HScore = 0;
    FScore = 0;
    prevNode = null;
  }
  #endregion
}  
