/*
 * Grid A* search over nodes kept in one flat row-major array, addressed by 1-based column and row.
 * Each public FindPath call clears all scores and lists and then searches from scratch, expanding
 * the open node with the lowest F and scoring its walkable neighbors. On reaching the goal it
 * follows prevNode links to fill PathNodes.
 */
using UnityEngine;  
using System.Collections.Generic;

public class AStarMap {  
  #region Fields
  protected int nFindCost;

  protected AStarNode startNode;  
  protected AStarNode goalNode;            
  protected AStarNode currentNode;
      
  protected int columnSize = 7; 
  protected int rowSize = 7;
  /// <summary>
  /// How many offsets from the table in NeighborNodes are used: 4 means up, right, down and left; 8
  /// adds the diagonals.
  /// </summary>
  protected int neighborCount = 4;

  protected AStarNode[] nodeMap = new AStarNode[0];
      
  protected List<AStarNode> openNodes = new List<AStarNode>(0);                  
  protected List<AStarNode> closeNodes = new List<AStarNode>(0);
  protected List<AStarNode> pathNodes = new List<AStarNode>(0);  
  #endregion

  #region Property
  /// <summary>
  /// With 7 columns, column 3 row 2 maps to (2-1)*7 + (3-1) = 9.
  /// </summary>
  public AStarNode this[int column, int row] {
    get {       return nodeMap[(row-1)*columnSize + (column-1)];   }
    set {      nodeMap[(row-1)*columnSize + (column-1)] = value;   }
  }

  public AStarNode[] Map {
    get { return nodeMap; }
  }
  public List<AStarNode> OpenNodes {
    get { return openNodes; }
  }
  public List<AStarNode> CloseNodes {
    get { return closeNodes; }
  }
  public List<AStarNode> PathNodes {
    get { return pathNodes; }
  }
  public int FindCost {
    get { return nFindCost; }
  }
  #endregion

  #region Function
  public AStarMap() {
  }
  public AStarMap(int columnSize, int rowSize, int neighborCount) {
    this.columnSize  = columnSize;
    this.rowSize  = rowSize;
    this.neighborCount  = neighborCount;

    Create();
  }

  protected void Create() {
    System.Array.Resize(ref nodeMap, columnSize * rowSize);

    for (int i = 1; i <= rowSize; i++) {
      for (int j = 1; j <= columnSize; j++) {
        AStarNode _node = new AStarNode(j, i);
        if(_node != null) {
          nodeMap[(i-1)*columnSize + (j-1)] = _node ;
        }
      }
    }
  }  

  protected virtual void ResetNode() {
    foreach(AStarNode _node in nodeMap) {
      if(_node != null) _node.Init();
    }
    pathNodes.Clear();
    closeNodes.Clear();
    openNodes.Clear();
    nFindCost = 0;
  }

  /// <summary>
  /// step caps how many nodes are expanded; if it runs out before the goal, false is returned and
  /// the lists are left as they were.
  /// </summary>
  public bool FindPath(int sX, int sY, int eX, int eY, int step = 1) {
    ResetNode();

    return FindPath(this[sX,sY],this[eX,eY], step);
  }
  
  protected virtual bool FindPath(AStarNode start, AStarNode goal, int step = 1) {
    start.GScore = 0;
    start.HScore = CalculateHeuristicCost(start, goal);
    start.FScore = start.GScore + start.HScore;

    openNodes.Add(start);

    while (openNodes.Count > 0) {
      currentNode = GetLowestFScore(openNodes);
      // The goal counts as found only when it is taken from the open list, not when it is first
      // seen as a neighbor.
      if(currentNode == goal) {
        Debug.Log("Goal");
        Reconstruct_Path(pathNodes, goal);                    //경로를 찾았으므로 거꾸로 거슬러올라가며 길찾기 목록(pathNodes)을 리턴
        return true;
      }

      openNodes.Remove(currentNode);
      closeNodes.Add(currentNode);

      List<AStarNode> nodeNeighbors = NeighborNodes(currentNode);
      foreach (AStarNode node in nodeNeighbors) {
        // A closed node is reconsidered only when this route is cheaper. A node not yet open, or
        // one reached more cheaply, gets currentNode as parent and new scores.
        int i_GScore = currentNode.GScore +  CalculateGScore(currentNode, node);
        if (closeNodes.Contains(node) && i_GScore >= node.GScore)
          continue;
        else if (!openNodes.Contains(node) || i_GScore < node.GScore) {
          node.prevNode = currentNode;
          node.GScore = i_GScore;
          node.HScore = CalculateHeuristicCost(node, goal);
          node.FScore = node.GScore + node.HScore;

          if (!openNodes.Contains(node))
            openNodes.Add(node);
        }
      }
      // With step 1, only the start node is expanded.
      nFindCost++;
      step--;
      if(step <=0)
        break;
    }

    //finish.. failed
    //no path to goal...
    return false;
  }
  
  /// <summary>
  /// Appends the goal first and then each parent, so PathNodes runs from the goal back to the
  /// start.
  /// </summary>
  protected List<AStarNode> Reconstruct_Path(List<AStarNode> path, AStarNode nodeGoal) {
    if (nodeGoal.prevNode != null) {
      path.Add(nodeGoal);
      path = Reconstruct_Path(path, nodeGoal.prevNode);
      return path;
    } else {
      path.Add(nodeGoal);
      return path;
    }
  }
  
  protected List<AStarNode> NeighborNodes(AStarNode node) {
    Vector2[] neighborOffset =   {  Vector2.up,
                    Vector2.right,
                    Vector2.down,
                    Vector2.left,
                    Vector2.up + Vector2.right,
                    Vector2.right + Vector2.down,
                    Vector2.down + Vector2.left,
                    Vector2.left + Vector2.up};
                    
    List<AStarNode> NeighborNodes = new List<AStarNode>(0);                                
    if (node == null) return NeighborNodes;

    for(int i = 0; i < neighborCount; ++i) {

      // Converts the 1-based node to a 0-based cell plus the offset. Offsets are at most 1, so
      // only -1 and the size itself can fall off the grid.
      int x = node.x - 1 + (int)neighborOffset[i].x;
      int y = node.y - 1 + (int)neighborOffset[i].y;

      if( (x == -1) || (y == -1) || (x == columnSize) || (y == rowSize)) //길을 찾을 수 없는 범위(맵을 벗어남)를 선택하지 않도록 한다.
        continue; 
      
      int nIndex = ((columnSize)*y) + x;
      AStarNode neighborNode = nodeMap[nIndex];
      
      if(neighborNode.bWalkable == true) {                          //선택된 노드가 움직일 수 있는 길이라면 인접노드로서 리스트에 추가한다.
        NeighborNodes.Add(neighborNode);
      }
    }
    return NeighborNodes;
  }
  
  /// <summary>
  /// Returns 1 when the step from node1 to node2 differs in absolute axis deltas from the step into
  /// node1, else 0. Example: with prev (2,2) and node1 (3,2), going to (4,2) gives 0; going to
  /// (3,3) gives |1-0| + |0-1| = 2, clamped to 1.
  /// </summary>
  protected int CalculateChangeCost(AStarNode node1, AStarNode node2) {
    int deltaX1 = Mathf.Abs(node1.x - ((node1.prevNode != null) ? node1.prevNode.x : 0));
    int deltaY1 = Mathf.Abs(node1.y - ((node1.prevNode != null) ? node1.prevNode.y : 0));
                
    int deltaX2 = Mathf.Abs(node2.x - node1.x);
    int deltaY2 = Mathf.Abs(node2.y - node1.y);
  
    return Mathf.Clamp( Mathf.Abs(deltaX1 - deltaX2) + Mathf.Abs(deltaY1 - deltaY2) , 0, 1);
  }
    
  /// <summary>
  /// Example: from (1,1) to (4,3) the estimate is 10 * (3 + 2) = 50, on the same 10-per-step scale
  /// as G.
  /// </summary>
  protected int CalculateHeuristicCost(AStarNode node1, AStarNode node2) {    //H = 추정이동 비용 = 사용된 값 10
    //원래는 제곱합의 제곱근을 사용하지만 계산상의 편의를 위해 맨허턴 스코어를 사용
    return 10 * (Mathf.Abs(node1.x - node2.x) + Mathf.Abs(node1.y - node2.y));
  }
    
  /// <summary>
  /// Diagonal moves cost 14, about 10 times the square root of 2; straight moves cost 10.
  /// </summary>
  protected int CalculateGScore(AStarNode node1, AStarNode node2) {            //G = 실제 이동 비용
    int nGScore = 0;

    if (Mathf.Abs(node1.x - node2.x) == 1 && Mathf.Abs(node1.y - node2.y) == 1) {
      nGScore = 14;
    } else {
      nGScore = 10;
    }
    return nGScore;
  }
          
  /// <summary>
  /// Ties keep the earliest node in the list.
  /// </summary>
  protected AStarNode GetLowestFScore(List<AStarNode> nodeList) {                         //openNodes중 최소비용을 갖고있는 Node를 추출한다.    
    int nCost = int.MaxValue;
    AStarNode node = null;
    
    foreach (AStarNode n in nodeList) {
      if(n != null && n.FScore < nCost) {
        nCost = n.FScore;
        node = n;
      }
      
    }    
    return node;
  }
  
  
  protected AStarNode GetLowestHScore(List<AStarNode> nodeList) {
    int nCost = 999;
    AStarNode node = null;
    
    foreach (AStarNode n in nodeList) {
      if(n != null && n.HScore < nCost) {
        nCost = n.HScore;
        node = n;
      }
    }    
    return node;
  }
  #endregion
}  
