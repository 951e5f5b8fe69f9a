using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* 맵.
/// </summary>
public class SachunMap : AStarMap
{
	// error 노드 리스트.
	protected List<AStarNode> errorNodes = new List<AStarNode>(0);
	
	public int		cornerScore = 3;
	public int		cornerScalar = 4;
	
	
	public SachunMap() {}
	
	/// <summary>
	/// 생성자 : 크기를 입력하여 초기화합니다.
	/// </summary>
	/// <param name="columnSize"></param>
	/// <param name="rowSize"></param>
	/// <param name="neighborCount"></param>
	/// <param name="cornerScore"></param>
	/// <param name="cornerScalar"></param>
	public SachunMap(int columnSize, int rowSize, int neighborCount, int cornerScore, int cornerScalar)  
	{ 
		this.columnSize = columnSize;
		this.rowSize = rowSize;
		
		// 이웃노드 개수.
		this.neighborCount = neighborCount;
		
		this.cornerScore = cornerScore;
		this.cornerScalar = cornerScalar;
		
		Create();
	}
	
	/// <summary>
	/// A* 계산용 노드를 생성합니다.
	/// </summary>
	protected void Create()
	{
		Debug.Log("SachunMap::Create");
		
		// Nodes are stored in one flat array using 1-based coordinates at index (row-1)*columnSize
		// + (column-1). For example, with columnSize 5, column 2 and row 3 land at index 11.
		Array.Resize(ref nodeMap, columnSize * rowSize);

		for(int row=1; row <= rowSize; ++row)
		{
			for(int column=1; column <= columnSize; ++column)
			{
				SachunNode node = new SachunNode(column, row);
				if (node != null) nodeMap[(row-1)*columnSize + (column-1)] = node;
			}
		}
	}
	
	/// <summary>
	/// 계산시 사용하는 점수값들을 모두 0으로 리셋합니다.
	/// </summary>
	override protected void ResetNode()
	{
		base.ResetNode();
		
		// 에러 노드를 모두 리셋 한다.
		errorNodes.Clear();
	}
	
	override protected bool FindPath(AStarNode start, AStarNode goal, int step = 1)
	{
		return FindPath(start as SachunNode, goal as SachunNode, step);
	}
	
	/// <summary>
	/// 길찾기 : step에는 경로를 찾을 횟수값을 입력하면 됩니다.
	/// </summary>
	/// <param name="start">찾을려는 시작 노드</param>
	/// <param name="goal">찾을려는 목표 노드</param>
	/// <param name="step">해당 스텝만큼 길찾기 시도</param>
	/// <returns>실패: false, 성공: true</returns>
	private bool FindPath(SachunNode start, SachunNode goal, int step = 1)
	{
		//시작 노드의 점수 초기화.
		start.CScore	= 0;
		start.GScore    = 0;
		start.HScore    = CalculateHeuristicCost(start, goal);
		// Corners dominate the F score because CScore is raised to cornerScalar. With scalar 4,
		// two corners add 16 while each step of distance adds 1. At the start CScore is 0, so this
		// term is 0.
		start.FScore    = (int)Mathf.Pow(start.CScore, cornerScalar) + (start.HScore + start.GScore);
		
		//열린 노드에 시작 노드를 추가.
		openNodes.Add(start);
		
		// [목표] 열린 노드의 개수가 0이 될 경우 길찾기 실패.
		while (openNodes.Count > 0)
		{
			// 1. 후보노드 추출
			SachunNode currentNode = GetLowestFScore(openNodes) as SachunNode;
			// [주의] 2와 3이 바뀌었습니다. 후보노드 검토 -> 목적지 확인...
			// 3. ("모서리 조건 포함") 목표에 도달했는지 검사
			// 현재노드가 목표노드와 일치한다면...
			if (currentNode == goal)
			{
				//목적지와 최종 후보노드의 모서리 점수가 같거나 적을때 경로탐색 종료.
				if (currentNode.CScore <= cornerScore)
				{
					Reconstruct_Path(pathNodes, goal);
					return true;
				}
				else
				{
					//closeNodes List 제작.
					List<AStarNode> _errNodes = new List<AStarNode>(0);
					// The goal was reached with too many corners. Nodes on that path with at most
					// one corner are added to errorNodes and put back into the closed list. The
					// search then restarts from start. errorNodes keeps growing across restarts
					// until ResetNode runs.
					Reconstruct_Path(_errNodes, currentNode);
					closeNodes.Clear();
					openNodes.Clear();
					
					foreach (SachunNode errNode in _errNodes)
					{
						if (errNode.CScore <= 1)
							errorNodes.Add(errNode);
					}
					closeNodes.AddRange(errorNodes);
					openNodes.Add(start);
					continue;
				}
			}
			
			// 2. 후보노드 검토.
			openNodes.Remove(currentNode);
			closeNodes.Add(currentNode);
			
			List<AStarNode> neighbors = NeighborNodes(currentNode);
			
			//인접 노드가 존재하지 않는다면 길찾기 실패.
			//코너 절측때 일어나는 failed.
			if (neighbors.Count <= 0) {
				// A node with no neighbors ends the whole search with failure, even if other nodes
				// are still open.
				Debug.LogError("Not Found NeighborNode");
				return false;
			}
			
			// 이웃 노드 검토
			foreach(SachunNode node in neighbors)
			{
				//이웃노드의 굴절 점수.
				int tmpCScore = currentNode.CScore + CalculateChangeCost(currentNode, node);
				
				//후보노드의 G점수 + 이웃 노드의 G점수.
				//G 가중치는 항상 1이기에 총 이동거리만을 계산. 덧셈.
				int tmpGScore = currentNode.GScore + CalculateGScore(currentNode, node);
				
				//[신규] 이웃 노드가 close에 포함되어 있고, 이동 G score보다 기존 G score가 작거나 같다면 패스~!
				if (closeNodes.Contains(node) && tmpGScore >= node.GScore) continue;
				
				// 이웃 노드가 open에 포함되어 있지 않거나, 이동 C score가 기존 C score보다 작다면...
				if (!openNodes.Contains(node) || tmpCScore < node.CScore)
				{
					// 4. 각 이웃노드에 대해...
					node.prevNode = currentNode;
					node.CScore = tmpCScore;
					node.GScore = tmpGScore;
					node.HScore = CalculateHeuristicCost(node, goal);
					node.FScore = (int)Mathf.Pow(node.CScore, cornerScalar) + (node.HScore + node.GScore);

					// [주의] openList에 node가 없을 경우에만 넣어주도록 방어처리. 
					// 사실상 if (!openNodes.Contains(node)) {...}를 하지 않았어도 될 것 같으나, 그냥 둡니다.
					if (!openNodes.Contains(node)) {
						openNodes.Add(node);
					}
				}
			}
			
			//연산횟수가 1번 증가
			nFindCost++;
			
			// 연산횟수 감소
			--step;
			// Step caps how many nodes are expanded. A false result therefore means either that no
			// path exists or that the step budget ran out.
			if(step <= 0) break;
		} // end of while(openNodes.Count > 0)
		return false;
	}
	
	/// <summary>
	/// 휘는 정도 점수를 계산합니다. 즉, 진행방향의 굴절값을 계산합니다. 
	/// </summary>
	/// <param name="node1">현재 노드</param>
	/// <param name="node2">이웃 노드</param>
	/// <returns>0: 직진. 1: 코너.</returns>
	private int CalculateChangeCost(SachunNode node1, SachunNode node2)
	{
        int x1 = Mathf.Abs(node1.x - (node1.prevNode != null ? node1.prevNode.x : 0));
        int y1 = Mathf.Abs(node1.y - (node1.prevNode != null ? node1.prevNode.y : 0));

        // This returns 1 when the absolute step (dx, dy) changes from the incoming one, and 0
        // otherwise. For example, incoming (1,0) and outgoing (0,1) give 2, which is clamped to 1.
        int x2 = Mathf.Abs(node2.x - node1.x);
        int y2 = Mathf.Abs(node2.y - node1.y);

		return Mathf.Clamp(Mathf.Abs(x1 - x2) + Mathf.Abs(y1 - y2), 0, 1);
	}
	
	private SachunNode GetLowestCScore(List<SachunNode> nodeList)
	{
		// Ties keep the first node found. The result is null for an empty list or when every
		// CScore is at least 999.
		int cScore = 999;
		SachunNode node_r = null;
		
		foreach(SachunNode node in nodeList)
		{
			if (node != null && node.CScore < cScore)
			{
				cScore = node.CScore;
				node_r = node;
			}
		}
		return node_r;
	}
}
