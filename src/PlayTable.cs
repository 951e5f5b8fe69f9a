/*
 * Builds and runs a grid board for a pair-matching game. Create spawns one pooled PlayCard per
 * cell in row-major order, and Start then builds a path map of the same size. Presses on cards
 * flow through OnPlayControllPress into SelectCard or BonusSelectCard, which mark cells walkable
 * in the path map, test pairs with MatchCardShape, and report results to the table's PlayMaker FSM
 * via events and the SelectCardA/SelectCardB variables. A found path is kept in findPath and drawn
 * as a VectorLine or animated with iTween. Boards are saved and loaded as XML, and per-state card
 * counts are recomputed after a load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;
using PathologicalGames;
using HutongGames.PlayMaker;

public class PlayTable : MonoBehaviour
{
	/// <summary>
	/// Indexed with the same 1-based column and row as the cards; built in Start only when Create
	/// succeeds.
	/// </summary>
	protected AStarMap				_AStarMap;
	
	
	public bool				bDebug;
	public GameObject		DebugNodeActorPrefab;
	
	// 2012.12.21 처리 시스템 추가
	public ComboSystem		mComboSystem;
	public LevelManager		levelManager;
	public PlayMakerFSM		pmFSM;
	
	// 2012.12.25 Bonus Mode 시스템 추가
	public bool			mBonusOn = false;
	/// <summary>
	/// Setting it forwards to every card, and each card filters out empty, obstacle and destroyed
	/// states itself.
	/// </summary>
	public bool			BonusOn
	{
		get { return mBonusOn; }
		set
		{
			mBonusOn = value;
			
			foreach (PlayCard card in nodeMap)
			{
				if (mBonusOn)
					card.BonusOn();
				else
					card.BonusOff();
			}
		}
	}
	
	// 보드에 사용 가능한 카드 수
	public int				fullCount;
	// 빠져있는 카드 수
	public int				emptyCount;
	// 장애물로된 카드 수
	public int				obstacleCount;
	// 클리어한 카드 수
	public int				destroyCount;
	// 처리할 수 있을 남은 콤보수 
	public int				remainPoint;
	
	/// <summary>
	/// The first and second pick of a pair, both null while nothing is selected.
	/// </summary>
	PlayCard				selectCardA;
	PlayCard				selectCardB;
	
	public int TotalCardCount		{ get { return columnSize * rowSize; } }
	
	
	bool			mCreated;
	/// <summary>
	/// The window of line segments DrawPath shows, moved each call by mSpeed.
	/// </summary>
	float			mStartIndex;
	float			mEndIndex;
	
	VectorLine		line;
	public Material	mLineMaterial;
	
	List<Vector3>	positionList;
	int				mMovePathIndex;
	public GameObject	mPathObject;
	
	// 보드크기와 간격
	public int		columnSize = 7;
	public int		rowSize = 7;
	public int		depthPadding = 1;
	public int		columnPadding = 44;
	public int		rowPadding = 44;
	
	// 한개의 카드에서 주변검사할 수있는 카드개수
	public int		neighborCount = 4;
	
	// 코너를 돌 때 추가 점수
	public int		cornerScore = 3;
	
	// 코너를 돌 때 코너 처리할 때 유닛 배율
	public int		cornerScalar = 4;
	
	// 보드에 있는 카드맵
	public PlayCard[]		nodeMap = new PlayCard[0];
	
	// 길찾기 셀들 
	List<Vector2>		findPath = new List<Vector2>(0);
	
	// 길찾기 결과를 라인으로 렌더링 방향
	public enum RenderPathDirection
	{
		RenderPath_None,
		RenderPath_Left,
		RenderPath_Right,
		RenderPath_Up,
		RenderPath_Down,
	}
	
	// 알파 강도
	public int		mSegments = 60;
	protected float	mAlpha = 1.0f;
	
	public int		mVisibleLineSegments = 20;
	public float	mSpeed = 60.0f;
	
	public float	mLineWidth = 10f;
	
	public float	mMatchPathRenderTime = 1;
	
	public float	mPathObjectSpeed = 10f;
	
	/// <summary>
	/// Cards get 1-based x and y; slot example with 7 columns: column 3, row 2 goes to index
	/// (2-1)*7 + (3-1) = 9.
	/// </summary>
	protected bool Create()
	{
		if (DebugNodeActorPrefab == null)
		{
			Debug.LogError("You've not got PlayCard Actor");
			
			return false;
		}
		
		// column * row (스캔할 수 있는 카드를 놓을 수 있는 공간을 미리 생성한다.)
		Array.Resize(ref nodeMap, columnSize * rowSize);
		// row * column 의 카드 셀을 생성한다.
		for (int row = 1; row <= rowSize; row++)
		{
			for (int col = 1; col <= columnSize; col++)
			{
				GameObject newObject = PoolManager.Pools["Card Pool"].Spawn(DebugNodeActorPrefab.transform, 
					Vector3.zero, Quaternion.identity).gameObject;
				
				if (newObject != null)
				{
					newObject.SetActive(true);
					// 카드들의 부모 지정
					newObject.transform.parent = transform;
					// 카드들을 일렬로 정렬시킨다.
					newObject.transform.localPosition = GetCardPosition(col, row);
					
					PlayCard card = newObject.GetComponent<PlayCard>();
					if (card != null)
					{
						card.Init();
						
						card.mPlayTable = this;
						card.x = col; card.y = row;
						
						nodeMap[(row-1) * columnSize + (col-1)] = card;
					}
					
					// 누르는 효과
					PlayCardController cardController = newObject.GetComponent<PlayCardController>();
					if (cardController != null)
					{
						// Only presses are wired here; drag events from the controller are not
						// subscribed.
						cardController.E_PadPress += new PlayCardController.EventPadPress(OnPlayControllPress);
					}
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Each card is moved under the pool's group first so it isn't destroyed along with this
	/// table's hierarchy, then all are despawned back to the pool.
	/// </summary>
	void OnDestroy()
	{
		Debug.Log("PlayTable::OnDestroy");
		
		SpawnPool pool;
		PoolManager.Pools.TryGetValue("Card Pool", out pool);
		if (pool != null)
		{
			foreach (PlayCard card in nodeMap)
			{
				card.gameObject.transform.parent = pool.group;
			}
			
			pool.DespawnAll();
		}
	}
	
	/// <summary>
	/// Takes 1-based coordinates, matching the layout used in Create.
	/// </summary>
	public PlayCard this[int column, int row]
	{
		get { return nodeMap[(row - 1) * columnSize + (column - 1)]; }
	}
	
	/// <summary>
	/// Row 1 is at the top. With the defaults, column 2, row 3 gives (44, 4*44=176, -(3*2*1)=-6); z
	/// falls as row*column grows.
	/// </summary>
	Vector3 GetCardPosition(int column, int row)
	{
		Vector3 c = new Vector3(columnPadding, 0);
		Vector3 r = new Vector3(0, rowPadding);
		
		return r * (rowSize - row) + c * (column-1) + new Vector3(0, 0, -(row*column*depthPadding));
	}
	
	/// <summary>
	/// Releases are ignored, as are presses on empty or obstacle cards.
	/// </summary>
	protected void OnPlayControllPress(PlayCard card, bool pressed)
	{
		if (card != null && pressed)
		{
			if (card.IsEmpty || card.IsObstacle) return;
			
			if (mBonusOn)
				BonusSelectCard(card);
			else
				SelectCard(card);
		}
	}
	
	/// <summary>
	/// Returns the first live card in row-major order that has the same Index, excluding the card
	/// itself.
	/// </summary>
	protected bool FindMatchCard(PlayCard card, ref PlayCard matchCard)
	{
		matchCard = null;
		if (card == null) return false;
		
		foreach (PlayCard other in nodeMap)
		{
			if (other == null || other == card) continue;
			
			if (other.IsEmpty == false
			&&	other.IsObstacle == false
			&&	other.IsDestroy == false
			&& 	other.Index == card.Index) 
			{
				matchCard = other;
				return true;
			}
		}
		
		return false;
	}
	
	protected void BonusSelectCard(PlayCard card)
	{
		if (card == null) return;
		
		// Picks are accepted only while the FSM's active state is "Listener".
		if (pmFSM == null || pmFSM.Fsm.ActiveStateName != "Listener") return;
		
		PlayCard matchCard = null;
		if (FindMatchCard(card, ref matchCard) && matchCard != null)
		{
			selectCardA = card;
			selectCardB = matchCard;
			
            FsmGameObject go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardA");
            go.Value = selectCardA.gameObject;
			go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardB");
			go.Value = selectCardB.gameObject;

            pmFSM.Fsm.Event("PlayTable / Combo Select");
			
			// The pair is handed over in one step, and both cells become walkable without a path
			// check.
			_AStarMap[selectCardA.x, selectCardA.y].bWalkable = true;
			_AStarMap[selectCardB.x, selectCardB.y].bWalkable = true;
			
			selectCardA = null;
			selectCardB = null;
		}
	}
	
	protected void SelectCard(PlayCard card)
	{
		if (pmFSM == null || pmFSM.Fsm.ActiveStateName != "Listener") return;
		
		// Three cases: first pick, re-pick of the first card to cancel, or second pick, which is
		// tested at once. Both slots are cleared after a test, so a third pick starts a new pair.
		if (null == selectCardA)
		{
			selectCardA = card;
			// A selected cell is walkable, like an empty cell after LoadData; UnSelect and UnMatch
			// set it back to false.
			_AStarMap[card.x, card.y].bWalkable = true;
			
			if (pmFSM != null)
			{
                FsmGameObject go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardA");
                go.Value = selectCardA.gameObject;

                pmFSM.Fsm.Event("PlayTable / Select");
			}
		}
		// 선택된 카드 취소
		else if (selectCardA == card)
		{
			if (pmFSM != null)
			{
                pmFSM.Fsm.Event("PlayTable / UnSelect");
			}
			
			selectCardA = null;
			_AStarMap[card.x, card.y].bWalkable = false;
		}
		else if (null == selectCardB)
		{
			selectCardB = card;
			_AStarMap[card.x, card.y].bWalkable = true;
			
			if( MatchCardShape(selectCardA, selectCardB) )
				MatchCard();
			else
				UnMatchCard();
		}
	}
	
	/// <summary>
	/// The matched cells keep the walkable flag set during selection.
	/// </summary>
	protected void MatchCard()
	{
		if (pmFSM != null)
		{
			FsmGameObject go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardA");
            go.Value = selectCardA.gameObject;
			go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardB");
			go.Value = selectCardB.gameObject;
			
			pmFSM.SendEvent("PlayTable / Match");
		}
		
		selectCardA = null;
		selectCardB = null;
	}
	
	protected void UnMatchCard()
	{
		if (pmFSM != null)
		{
			FsmGameObject go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardA");
            go.Value = selectCardA.gameObject;
			go = pmFSM.FsmVariables.GetFsmGameObject("PlayCard / SelectCardB");
			go.Value = selectCardB.gameObject;
			
			pmFSM.SendEvent("PlayTable / UnMatch");
		}
		
		// Restores both cells to blocked, undoing what SelectCard set.
		_AStarMap[selectCardA.x, selectCardA.y].bWalkable = false;
		_AStarMap[selectCardB.x, selectCardB.y].bWalkable = false;
		
		selectCardA = null; selectCardB = null;
	}
	
	/// <summary>
	/// Index equality is checked first, so FindPath runs only for same-face pairs.
	/// </summary>
	protected bool MatchCardShape(PlayCard cardA, PlayCard cardB)
	{
		// 빠져나가는 조건을 검사한다.
		if( cardA.Index == cardB.Index && _AStarMap.FindPath(cardA.x, cardA.y, cardB.x, cardB.y, 999) == true )
		{
			// Copies the map's PathNodes as (x, y) grid pairs for the drawing methods.
			findPath.Clear();
			foreach(SachunNode node in _AStarMap.PathNodes)
			{
				findPath.Add(new Vector2(node.x, node.y));
			}
			
			// Paths of one or two nodes are not drawn.
			if (2 < findPath.Count)
				DrawMatchPath();
			
			Debug.Log(string.Format("Find Cost: {0}", _AStarMap.FindCost));
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A card counts in at most one bucket, checked in the order empty, obstacle, destroyed.
	/// </summary>
	protected void UpdateCardInfo()
	{
		emptyCount = 0;
		obstacleCount = 0;
		destroyCount = 0;
		
		foreach (PlayCard card in nodeMap)
		{
			if (card != null)
			{
				if (card.IsEmpty) ++emptyCount;
				else if (card.IsObstacle) ++obstacleCount;
				else if (card.IsDestroy) ++destroyCount;
			}
		}
		
		// Example on 7x7: 9 empty, 4 obstacle, 0 destroyed gives 49-13 = 36 full and 18 remaining
		// pairs; an odd 35 would give 17.
		fullCount = TotalCardCount - (emptyCount + obstacleCount + destroyCount);
		
		remainPoint = fullCount / 2;
	}
	
	// 알파 강도
	public float alpha
	{
		get { return mAlpha; }
		set
		{
			// Clamped to 0..1; PlayCard.finalAlpha multiplies by it.
			float val = Mathf.Clamp01(value);
			
			if (mAlpha != val)
			{
				mAlpha = val;
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if (Create())
		{
			// Built only after Create succeeds, with the same column and row counts so its cells
			// line up with nodeMap.
			_AStarMap = new SachunMap(columnSize, rowSize, neighborCount, cornerScore, cornerScalar);
			if (_AStarMap == null) { Debug.LogError("Failed: A* Map is Not Create !!!"); }
			pmFSM = GetComponent<PlayMakerFSM>();
			mCreated = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Works only on the line left by DrawMatchPath, advancing both ends by Time.deltaTime*mSpeed.
	/// </summary>
	public void DrawPath()
	{
		if (line == null) return;
		
		Debug.Log("DrawPath");
		
		mStartIndex += Time.deltaTime * mSpeed;
		mEndIndex += Time.deltaTime * mSpeed;
		// With the defaults, once the start reaches 61 the window jumps to -20..0; moving
		// backwards below -20 it jumps to 60..80.
		if (mStartIndex >= mSegments + 1)
		{
			// Start showing from off-camera
			mStartIndex = -mVisibleLineSegments;
			mEndIndex = 0;
		}
		else if (mStartIndex < -mVisibleLineSegments)
		{
			mStartIndex = mSegments;
			mEndIndex = mSegments + mVisibleLineSegments;
		}
		
		// draw
		line.drawStart = (int)mStartIndex;
		line.drawEnd = (int)mEndIndex;
		line.Draw3D();
	}
	
	/// <summary>
	/// Each path cell becomes its card's world x,y at z 50; the list is reversed, then drawn for
	/// mMatchPathRenderTime and kept in line for DrawPath.
	/// </summary>
	public void DrawMatchPath()
	{
		List<Vector3> vectorPath = new List<Vector3>(0);
		
		string finds = string.Empty;
		foreach (Vector2 path in findPath)
		{
			PlayCard card = this[(int)path.x, (int)path.y];
			
			vectorPath.Add(new Vector3(card.transform.position.x, card.transform.position.y, 50));
		}
		foreach (Vector3 path in vectorPath)
		{
			finds += string.Format("[{0}], ", path);
		}
		
		Debug.Log(finds);
		
		vectorPath.Reverse();
		
		
		Debug.Log("Line Width: " + (mLineWidth * Screen.width));
		
		// Width is mLineWidth scaled by Screen.width.
		VectorLine match_path_line = new VectorLine("line", 
			vectorPath.ToArray(), 
			mLineMaterial, 
			mLineWidth * Screen.width, 
			LineType.Continuous, Joins.Weld
			);
		match_path_line.Resize(vectorPath.ToArray());
		
		match_path_line.Draw3DAuto(mMatchPathRenderTime);
		line = match_path_line;
	}
	
	public void TestRenderFindPath_2()
	{
		Vector2	last_position = Vector2.zero;
		Vector2 current_position = Vector2.zero;
		PlayCard last_card = null;
		PlayCard current_card = null;
		AStarNode path_node = null;
		
		foreach (Vector2 path in findPath)
		{
			PlayCard card = this[(int)path.x, (int)path.y];
			
		}
	}
	
	/// <summary>
	/// x is compared first, so a step that changes both axes reports Left or Right. Example: (1,1)
	/// to (2,3) gives RenderPath_Right.
	/// </summary>
	protected RenderPathDirection GetPathDirection(Vector2 path1, Vector2 path2)
	{
		if (path1.x < path2.x)
		{
			return RenderPathDirection.RenderPath_Right;
		}
		else if (path1.x > path2.x)
		{
			return RenderPathDirection.RenderPath_Left;
		}
		else if (path1.y < path2.y)
		{
			return RenderPathDirection.RenderPath_Up;
		}
		else if (path1.y > path2.y)
		{
			return RenderPathDirection.RenderPath_Down;
		}
		
		return RenderPathDirection.RenderPath_None;
	}
	
	/// <summary>
	/// Places mPathObject on the first reversed point and starts a chain of single-point iTween
	/// moves continued by NextMovePath.
	/// </summary>
	public void TestRenderFindPath2()
	{
		if (mPathObject == null) return;
		
		positionList = new List<Vector3>(0);
		
		string finds = string.Empty;
		foreach (Vector2 path in findPath)
		{
			PlayCard card = this[(int)path.x, (int)path.y];
			
			positionList.Add(new Vector3(card.transform.position.x, card.transform.position.y, 50));
		}
		foreach (Vector3 path in positionList)
		{
			finds += string.Format("[{0}], ", path);
		}
		
		Debug.Log(finds);
		
		positionList.Reverse();
		
		
		mMovePathIndex = 0;
		
		mPathObject.transform.position = positionList[mMovePathIndex];
		
		Hashtable hash = new Hashtable();
		hash.Add("position", positionList[mMovePathIndex]);
		hash.Add("orienttopath", true);
		hash.Add("looptype", iTween.LoopType.none);
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "NextMovePath");
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("speed", mPathObjectSpeed);
		
		mPathObject.SetActive(true);
		iTween.MoveTo(mPathObject, hash);
	}
	
	/// <summary>
	/// Chains one move per call; the move to the last point calls MovePathFinished, which hides the
	/// object.
	/// </summary>
	void NextMovePath()
	{
		++mMovePathIndex;
		
		Hashtable hash = new Hashtable();
		hash.Add("position", positionList[mMovePathIndex]);
		hash.Add("orienttopath", true);
		hash.Add("looptype", iTween.LoopType.none);
		hash.Add("oncompletetarget", gameObject);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("speed", mPathObjectSpeed);
		
		if (mMovePathIndex < positionList.Count - 1)
			hash.Add("oncomplete", "NextMovePath");
		else
			hash.Add("oncomplete", "MovePathFinished");
		
		mPathObject.SetActive(true);
		iTween.MoveTo(mPathObject, hash);
	}
	
	void MovePathFinished()
	{
		mPathObject.SetActive(false);
	}
	
	/// <summary>
	/// Moves along the whole reversed path in one iTween MoveAdd call, hiding the object in
	/// iTweenOnComplete.
	/// </summary>
	public void TestRenderFindPath()
	{
		if (mPathObject == null) return;
		
		List<Vector3> vectorPath = new List<Vector3>(0);
		
		string finds = string.Empty;
		foreach (Vector2 path in findPath)
		{
			PlayCard card = this[(int)path.x, (int)path.y];
			
			vectorPath.Add(new Vector3(card.transform.position.x, card.transform.position.y, 50));
		}
		foreach (Vector3 path in vectorPath)
		{
			finds += string.Format("[{0}], ", path);
		}
		
		Debug.Log(finds);
		
		vectorPath.Reverse();
		
		
		Hashtable hash = new Hashtable();
		hash.Add("position", vectorPath[vectorPath.Count-1]);
		hash.Add("easetype", iTween.EaseType.linear);
		
		hash.Add("movetopath", false);
		hash.Add("path", vectorPath.ToArray());
		hash.Add("orienttopath", true);
		hash.Add("lookahead", 0f);
		hash.Add("speed", mPathObjectSpeed);
		hash.Add("oncomplete", "iTweenOnComplete");
		hash.Add("oncompletetarget", gameObject);
		
		mPathObject.SetActive(true);
		iTween.MoveAdd(mPathObject, hash);
	}
	
	void iTweenOnComplete()
	{
		mPathObject.SetActive(false);
	}
	
	/// <summary>
	/// Marks every node in the path map blocked.
	/// </summary>
	protected void ResetMap()
	{
		foreach( AStarNode node in _AStarMap.Map)
		{
			node.bWalkable = false;
		}
	}
	
	protected void UpdateMapData()
	{
		foreach (PlayCard card in nodeMap)
		{
			// Walkable means passable: empty and destroyed cells let the path through, obstacles
			// block it as after LoadData.
			_AStarMap[card.x, card.y].bWalkable = (card.IsEmpty || card.IsDestroy);
		}
	}
	
	/// <summary>
	/// Cards are written in nodeMap order with ids from 1, which LoadData maps back through id-1.
	/// </summary>
	public string SaveData()
	{
		XMLOutStream stream = new XMLOutStream();
		
		// The table's size and paddings go first; the cards go in carddata inside root.
		stream	.Start("root")
				.Content("columnSize", columnSize)
				.Content("rowSize", rowSize)
				.Content("depthPadding", depthPadding)
				.Content("columnPadding", columnPadding)
				.Content("rowPadding", rowPadding)
				.Start("carddata");		// root Start
		
		int count = 1;
		foreach (PlayCard card in nodeMap)
		{
			stream	.Start("card")
				 	.Attribute("id", count++)
					.Content("column", card.x)
					.Content("row", card.y)
					.Content("index", card.Index)
					.Content("isEmpty", card.IsEmpty)
					.Content("isObstacle", card.IsObstacle)
					.End();	// card End
		}
		stream.End().End();		// root End
		
		return stream.Serialize();
	}
	
	public void LoadData(TextAsset textAsset)
	{
		if (textAsset != null)
		{
			LoadData(textAsset.text);
		}
	}
	
	/// <summary>
	/// An empty string loads nothing and leaves the counts as they were.
	/// </summary>
	protected void LoadData(string data)
	{
		if (data != string.Empty)
		{
			int index = 0;
			
			bool isEmpty = false;
			bool isObstacle = false;
			
			XMLInStream inStream = new XMLInStream(data);
			// Only the carddata section is read.
			inStream.Start("carddata");
			
			// 카드 데이타 리스팅
			inStream.List("card", delegate(XMLInStream cardStream)
			{
				int id;
				cardStream.Attribute("id", out id);
				
				// The id picks the slot, and the card's x and y are then overwritten from the
				// file.
				PlayCard card = nodeMap[id-1];
				
				cardStream.Content("column", out card.x);
				cardStream.Content("row", out card.y);
				cardStream.Content("index", out index);
				cardStream.Content("isEmpty", out isEmpty);
				cardStream.Content("isObstacle", out isObstacle);
				
				card.Init();
				// Index is set after Init and before IsObstacle, because the Index setter is
				// ignored on an obstacle.
				card.Index = index;
				card.IsEmpty = isEmpty;
				card.IsObstacle = isObstacle;
				
				// Empty cells are deactivated and walkable; all others, obstacles included, are
				// active and blocked.
				if ( card.IsEmpty )
				{
					card.gameObject.SetActive(false);
					_AStarMap[card.x, card.y].bWalkable = true;
				}
				else
				{
					card.gameObject.SetActive(true);
					_AStarMap[card.x, card.y].bWalkable = false;
				}
			});
			
			// Recomputes the counts and remainPoint from the loaded states.
			UpdateCardInfo();
		}
	}
	
	public void LoadLevel(int level)
	{
		// Only the upper bound is checked; a missing manager or an out-of-range level both log the
		// same error.
		if( levelManager != null && level < levelManager.levelList.Length )
		{
			LoadData(levelManager.levelList[level].data);
		}
		else
		{
			Debug.LogError("Not Found levelManager");
		}
	}
	
	/// <summary>
	/// Waits in 0.1 s steps until Start has built the cards and the map, then 0.5 s more, since
	/// LoadData needs both.
	/// </summary>
	IEnumerator AsyncLoadLevel(int level)
	{
		while( !mCreated )
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		
		LoadLevel(level);
		
		yield return null;
	}
}
