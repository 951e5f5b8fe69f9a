/*
 * Interactive A* test bench: it spawns a grid of cell prefabs under this object, builds an
 * AStarMap of the same size, and links the two by shared 1-based coordinates. Clicking a cell
 * applies the mode set by held keys (s start, g goal, a wall, none walkable). Return runs a full
 * search, and 1 runs one more step on each press. After each search the scores are copied onto the
 * cells and every cell is repainted from the map's lists; Backspace and Escape clear the display
 * at different depths.
 */
using UnityEngine;  
using System.Collections.Generic;

public class DebugAStarMap : MonoBehaviour {
  #region Enum
  protected enum NodeType {
    Start_Node,
    Goal_Node,
    Walkable_Node,
    unWalkable_Node,
  }
  #endregion
 
  #region Fields
  protected AStarMap       _AStarMap;

  public bool              bDebug;

  public GameObject        DebugNodeActorPrefab;

  protected AStarNodeActor startNode;  
  protected AStarNodeActor goalNode;            
  protected AStarNodeActor currentNode; 

  public int               nStepped;
  /// <summary>
  /// Backspace cycles this between 0 and 1; Return and 1 set it back to 0.
  /// </summary>
  protected int            nResetStep;            
  
  public int               columnSize = 7; 
  public int               rowSize = 7;
  public int               depthPadding = 1;
  public int               columnPadding = 44;
  public int               rowPadding    = 44;
  public int               neighborCount = 8;

  protected AStarNodeActor[] nodeMap = new AStarNodeActor[0];

  /// <summary>
  /// Expansion budget for the next 1-key search; it grows by one per press and returns to 1 on any
  /// reset.
  /// </summary>
  public int nStep = 1;

  protected NodeType SelectType = NodeType.Walkable_Node;                
  #endregion

  #region Property
  public int TotalNodeCount {
    get { return columnSize * rowSize; }
  }

  public AStarNodeActor this[int column, int row] {
    get {      return nodeMap[(row-1)*columnSize + (column-1)];    }
  }

  public int OpenNodeCount {
    get { return (_AStarMap != null) ? _AStarMap.OpenNodes.Count : 0; }
  }
  public int CloseNodeCount {
    get { return (_AStarMap != null) ? _AStarMap.CloseNodes.Count : 0; }
  }

  public int FindCost {
    get { return (_AStarMap != null) ? _AStarMap.FindCost : 0; }
  }
  #endregion

  #region Function
  void Start() {    
    // Without a prefab, Create returns false and _AStarMap stays null.
    if( Create() ) {
      _AStarMap = new AStarMap(columnSize, rowSize, neighborCount);
      if(_AStarMap == null) Debug.LogError("Failed: A* Map is Not Create !!!");      
    }
  }

  protected bool Create() {
    if(DebugNodeActorPrefab == null)
      return false;

    System.Array.Resize(ref nodeMap, TotalNodeCount);

    for (int i = 1; i <= rowSize; i++) {
      for (int j = 1; j <= columnSize; j++) {
        GameObject _new = Instantiate(DebugNodeActorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        if(_new != null) {          
          _new.transform.parent = transform;
          _new.transform.localPosition = GetNodePosition(j,i);

          AStarNodeActor _node = _new.GetComponent<AStarNodeActor>();
          if(_node != null) {
            _node.x = j;
            _node.y = i;
            nodeMap[(i-1)*columnSize + (j-1)] = _node ;
          }

          // The controller's press event is wired to OnNodePress, so every cell click goes through
          // the current SelectType.
          AStarNodeController _controller = _new.GetComponent<AStarNodeController>();
          if(_controller != null) {
            _controller.E_PadPress += OnNodePress;
          }
        }
      }
    }
    return true;
  }

  /// <summary>
  /// Row 1 is drawn at the top, and each cell gets a z of -(row*column*depthPadding). Example with
  /// 7 rows and 44 spacing: column 2, row 1 sits at (44, 264, -2).
  /// </summary>
  private Vector3 GetNodePosition(int column, int row) {
    Vector3 columnOffset = new Vector3(columnPadding,0);
    Vector3 rowOffset = new Vector3(0, rowPadding,0);

    return rowOffset* (rowSize - row) + columnOffset* (column - 1)  + new Vector3(0, 0, -(row * column * depthPadding));
  }

  public void Update() {
    UpdateHotKey();
  }

  /// <summary>
  /// Holding s, g or a switches the click mode, and releasing the key returns to Walkable, so plain
  /// clicks erase walls.
  /// </summary>
  protected void UpdateHotKey() {
    if( Input.GetKeyDown("s") )		{ SelectType = NodeType.Start_Node; 			  }
    else if(Input.GetKeyUp("s"))	{ SelectType = NodeType.Walkable_Node; 			}
      
    if( Input.GetKeyDown("g") )		{ SelectType = NodeType.Goal_Node;				}
    else if(Input.GetKeyUp("g"))	{ SelectType = NodeType.Walkable_Node; 			}

    if( Input.GetKeyDown("a") )		{ SelectType = NodeType.unWalkable_Node; 		}
    else if(Input.GetKeyUp("a"))	{ SelectType = NodeType.Walkable_Node;		  }

    if( Input.GetKeyUp(KeyCode.Return) && startNode != null && goalNode != null ) {    
      nResetStep = 0;
      DebugFindPathStep(startNode, goalNode, 9999);	
    }

    // Because FindPath restarts each time, pressing 1 repeatedly replays the search one expansion
    // further: a budget of 1, then 2, and so on.
    if( Input.GetKeyUp(KeyCode.Alpha1) && startNode != null && goalNode != null ) {
      nResetStep = 0;
      DebugFindPathStep(startNode, goalNode,nStep);	
      nStep ++;
    }													

    // Post-increment passes the old value, so presses alternate between ResetFindPath(0) and
    // ResetFindPath(1), since 2 wraps back to 0.
    if( Input.GetKeyUp(KeyCode.Backspace) ) { 
      ResetFindPath(nResetStep++); 
      if(nResetStep >= 2) nResetStep = 0;
      nStep = 1;      
    }	

    if( Input.GetKeyUp(KeyCode.Escape) ) { 
      ResetFindPath(2); 
      nStep = 1;      
      }	
	}

  #region A* Event

  /// <summary>
  /// The pressed flag is ignored, so both the press and the release of a click apply the mode.
  /// </summary>
  private void OnNodePress(AStarNodeActor actor, bool pressed) {
    switch(SelectType) {
    case NodeType.Start_Node:       SetStartNode(actor);        break;
    case NodeType.Goal_Node:        SetGoalNode(actor);         break;
    case NodeType.unWalkable_Node:  SetUnWalkableNode(actor);   break;
    case NodeType.Walkable_Node:    SetWalkableNode(actor);     break;
    }
  }

  /// <summary>
  /// Repaints the previous start as walkable and, if the goal cell is chosen, forgets the goal so
  /// that one cell is never both.
  /// </summary>
  protected void SetStartNode( AStarNodeActor node )
  {
    if(startNode != null)
      startNode.Init();

    if(node == goalNode)
      goalNode = null;

    startNode = node;
    startNode.Type = AStarNodeActor.NodeType.StartNode;
  }
  
  protected void SetGoalNode( AStarNodeActor node )
  {
    if(goalNode != null)
      goalNode.Init();

    if(node == startNode)
      startNode = null;

    goalNode = node;
    goalNode.Type =  AStarNodeActor.NodeType.GoalNode;
  }

  /// <summary>
  /// Start and goal cells are protected; otherwise the look and the AStarMap flag change together.
  /// </summary>
  protected void SetUnWalkableNode( AStarNodeActor node )
  {
    if(node == startNode || node == goalNode)  return;
    node.Type = AStarNodeActor.NodeType.UnWalkable; 
    _AStarMap[node.x,node.y].bWalkable = false; 
  }

  protected void SetWalkableNode( AStarNodeActor node )
  {
    if(node == startNode || node == goalNode)  return;
    node.Type = AStarNodeActor.NodeType.Walkable; 
    _AStarMap[node.x,node.y].bWalkable = true; 
  }
  #endregion

  protected void DebugFindPathStep(AStarNodeActor start, AStarNodeActor goal, int step = 1)
  {
    // Scores and colors are refreshed even when no path was found or the budget ran out, which
    // shows partial progress.
    _AStarMap.FindPath(start.x, start.y, goal.x, goal.y,step);
    UpdateNodeScore();
    UpdataNodeState();
  }

  /// <summary>
  /// Wall cells keep their text; every other cell gets the map's scores, which are zero for cells
  /// the search never touched.
  /// </summary>
  protected virtual void UpdateNodeScore()
  {
    Debug.Log("A*::UpdateNodeScore");
    foreach(AStarNode node in _AStarMap.Map)
    {
      if(!node.bWalkable) continue;

      this[node.x,node.y].FScore = node.FScore;
      this[node.x,node.y].HScore = node.HScore;
      this[node.x,node.y].GScore = node.GScore;
    }
  }

  /// <summary>
  /// Later passes override earlier ones: closed, then open, then path, then walls, then start and
  /// goal. The path therefore shows over open and closed colors, and the endpoints stay visible.
  /// </summary>
  protected void UpdataNodeState()
  {
    foreach(AStarNodeActor node in nodeMap) 
      node.Type = AStarNodeActor.NodeType.Walkable; 

    foreach(AStarNode node in _AStarMap.CloseNodes)      
      this[node.x,node.y].Type = AStarNodeActor.NodeType.CloseNode;

    foreach(AStarNode node in _AStarMap.OpenNodes)
      this[node.x,node.y].Type = AStarNodeActor.NodeType.OpenNode;

    foreach(AStarNode node in _AStarMap.PathNodes)            
      this[node.x,node.y].Type = AStarNodeActor.NodeType.PathNode;

    foreach(AStarNode node in _AStarMap.Map)    {      
      if(node.bWalkable) continue;
      this[node.x,node.y].Type = AStarNodeActor.NodeType.UnWalkable;   
    }
    
    if(startNode != null)   startNode.Type =   AStarNodeActor.NodeType.StartNode;
    if(currentNode != null) currentNode.Type = AStarNodeActor.NodeType.GoalNode;
    if(goalNode != null)    goalNode.Type =    AStarNodeActor.NodeType.GoalNode;
  }

  private void ResetNodes(List<AStarNodeActor> nodeList) {
    foreach(AStarNodeActor node in nodeList) {
      if(node == startNode || node == goalNode)  continue;
        node.Init();
    }  
  }

  /// <summary>
  /// 0 clears only search colors. 1 also clears start, goal and walkable cells but keeps wall cells
  /// and the map's wall flags. 2 also clears all walls in both. Values above 2 do nothing.
  /// </summary>
  protected void ResetFindPath(int resetStep = 0) {
    if(0 >= resetStep) {
      foreach(AStarNodeActor node in nodeMap)  {
        if( (node.Type == AStarNodeActor.NodeType.OpenNode) ||
          (node.Type == AStarNodeActor.NodeType.CloseNode) ||
          (node.Type == AStarNodeActor.NodeType.PathNode) 
        ) {
          node.Init();
        }
      }
    }
    else if(1 >= resetStep)
    {
      foreach(AStarNodeActor node in nodeMap)  {
        if(node.Type ==  AStarNodeActor.NodeType.UnWalkable) continue;
        node.Init();
      }
     
      startNode = null;
      goalNode = null;                                 
    }
    else if(2 >= resetStep) {      
      foreach(AStarNodeActor node in nodeMap) node.Init();
      // Resetting the actors alone would leave the map's walls in place; clearing them here makes
      // the next search match the display.
      foreach(AStarNode node in _AStarMap.Map) node.bWalkable = true;

      startNode = null;                                  
      goalNode = null;                                 
    }
  }
  #endregion

  void OnGUI() {
    if( GUI.Button(new Rect(10, 10, 30, 30), "S") )		{
      SelectType = NodeType.Start_Node;
    }
  }
}  
