using UnityEngine;

/// <summary>
/// A* 노드.
/// </summary>
public class SachunNode : AStarNode
{
	// 노드 코너 점수.
	protected int _CScore;	
	
	public SachunNode() {}

	/// <summary>
	/// 생성자 : 좌표를 입력하여 초기화합니다.
	/// </summary>
	/// <param name="column">노드의 x 좌표</param>
	/// <param name="row">노드의 y 좌표</param>
	public SachunNode(int column, int row)
	{
		// Column becomes x and row becomes y, both 1-based as created by SachunMap.
		x = column;	y = row;
		
		Init();
	}
	
	/// <summary>
	/// 코너 점수를 설정합니다.
	/// </summary>
	public int CScore
	{
		set { _CScore = value; }
		get { return _CScore; }			
	}
	
	/// <summary>
	/// 노드 정보를 초기화 합니다.
	/// 부모 노드 정보를 초기화 합니다.
	/// </summary>
	private void Init()
	{
		// The corner score is cleared before base.Init resets the shared fields.
		CScore = 0;
		base.Init();
	}
}

//////////////////////////////////////////////////////////////////////
/// <summary>
/// [예제] A* 노드 액터.
/// </summary>
public class SachunNodeActor : AStarNodeActor
{	
	// 점수를 보여주는 텍스트.
	public tk2dTextMesh		CTextMesh;
	
	
	public SachunNodeActor() {}
	
	// 코너 점수.
	public int CScore
	{
		// This property can only be set. The value is not stored and only updates the debug text.
		set
		{
			if (CTextMesh != null)
			{
				CTextMesh.text = value.ToString();
				CTextMesh.Commit();
			}
		}
	}

	private void Start()
	{			
		// Start calls base.Init, not the override, so the CScore text is not reset here.
		base.Init();
	}
	
	/// <summary>
	/// 초기화 할때 CScore를 0.
	/// </summary>
	public override void Init()
	{			
		base.Init();
		CScore = 0;
	}
	
	/// <summary>
	/// CTextMesh 출력할때.
	/// </summary>
	override protected void ShowScore()
	{
		base.ShowScore();
		
        if (CTextMesh != null)
		{
			CTextMesh.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// CTextMesh 숨길때.
	/// </summary>
	override protected void HideScore()
	{
		base.HideScore();
		
        if (CTextMesh != null)
		{
			CTextMesh.gameObject.SetActive(false);
		}
	}
}
