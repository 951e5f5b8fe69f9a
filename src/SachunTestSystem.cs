using UnityEngine;

public class SachunTestSystem : DebugAStarMap
{
	public int		cornerScore = 3;
	public int		cornerScalar = 4;
	
	public SachunTestSystem() {}
	
	/// <summary>
	/// Row와 Col을 입력하여 엑터 블록을 호출합니다.
	/// </summary>
	/// <param name="column"></param>
	/// <param name="row"></param>
	/// <returns></returns>
	public SachunNodeActor this[int column, int row]
	{
		get{
            // This uses the same 1-based flat layout as SachunMap. Coordinates outside the grid
            // throw.
            return nodeMap[(row - 1) * columnSize + column - 1] as SachunNodeActor;
		}
	}
    private SachunMap SachunMap
    {
        get { return _AStarMap as SachunMap; }
    }
	
    /// <summary>
	/// 초기화 : 엑터 생성 후 바로 A* 맵 생성.
	/// </summary>
	void Start()
	{
		if (Create())
		{
			// The map is built only after the actors are created, with the same columnSize and
			// rowSize, so the indexer matches map nodes one to one.
			_AStarMap = new SachunMap(columnSize, rowSize, neighborCount, cornerScore, cornerScalar);
			
			if (_AStarMap == null) {
				Debug.LogError("Failed: Sachun Map is Not Create !!!");
			}
		}
	}
	
	/// <summary>
	/// 키보드 단축키 입력받기.
	/// </summary>
	public void Update()
	{
		UpdateHotKey();
	}
	
	/// <summary>
	/// 경로탐색 후 블록에 점수 표시.
	/// </summary>
	protected override void UpdateNodeScore()
	{
		// Each map node is cast to SachunNode, so a map holding other node types throws here.
		foreach(SachunNode node in _AStarMap.Map)
		{
            this[node.x, node.y].FScore = node.FScore;
            this[node.x, node.y].HScore = node.HScore;
            this[node.x, node.y].GScore = node.GScore;

            this[node.x, node.y].CScore = node.CScore;
		}
	}  
}
