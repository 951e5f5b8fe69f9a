/*
 * Exercises PlayTable on the board that PlayScene.Build returns, a new one for each case because
 * xUnit makes a fresh class instance per test. Cards are pressed through PlayScene.Press, and
 * results are read from the events on the table's FSM, the selected-card FSM variables, the
 * private A* map and the card flags. On that map empty and destroyed cells are walkable while
 * cards and obstacles are not, which is what lets a selected pair be joined by a path.
 */
using System.Reflection;
using HutongGames.PlayMaker;
using PathologicalGames;
using UnityEngine;
using Vectrosity;
using Xunit;

public class PlayTableTests
{
	PlayTable table = PlayScene.Build();

	Fsm Fsm { get { return table.GetComponent<PlayMakerFSM>().Fsm; } }

	/// <summary>
	/// _AStarMap is private, so it is read by reflection each time.
	/// </summary>
	AStarMap Map { get { return (AStarMap)typeof(PlayTable).GetField("_AStarMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table); } }

	GameObject Selected(string name) { return Fsm.Variables.GetFsmGameObject("PlayCard / " + name).Value; }

	[Fact]
	public void StartAndLoadLevelBuildTheBoard()
	{
		Assert.Equal(49, table.nodeMap.Length);
		Assert.Equal(1, table[2, 2].Index);
		Assert.Equal(12, table[6, 6].Index);
		Assert.True(table[1, 1].IsEmpty);
		Assert.False(table[1, 1].gameObject.activeSelf);
		Assert.True(table[4, 4].IsObstacle);
		Assert.Equal(0, table[4, 4].CardSprite.spriteId);
		Assert.True(Map[1, 1].bWalkable);
		Assert.False(Map[2, 2].bWalkable);
		// A 7 by 7 board of 49 cells: 24 cards, 24 empty and 1 obstacle; the 24 cards make the 12
		// pairs that remainPoint counts.
		Assert.Equal(new[] { 24, 24, 1, 0, 12 }, new[] { table.fullCount, table.emptyCount, table.obstacleCount, table.destroyCount, table.remainPoint });

		table[2, 2].IsDestroy = true;
		// UpdateMapData is private; calling it makes the destroyed card's cell walkable while the
		// obstacle at 4,4 stays blocked.
		typeof(PlayTable).GetMethod("UpdateMapData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(table, null);
		Assert.True(Map[2, 2].bWalkable);
		Assert.False(Map[4, 4].bWalkable);
	}

	[Fact]
	public void ALevelPastTheListLoadsNothing()
	{
		// Index 9 is set first so that any reload of the board would show as a changed index.
		table[2, 2].Index = 9;

		Assert.Contains("Not Found levelManager", Host.Printed(() => table.LoadLevel(1)));
		Assert.Equal(9, table[2, 2].Index);
	}

	[Fact]
	public void APressSelectsAndASecondPressUnselects()
	{
		PlayScene.Press(table, 2, 2);
		Assert.Equal(new[] { "PlayTable / Select" }, Fsm.Events);
		Assert.Same(table[2, 2].gameObject, Selected("SelectCardA"));

		PlayScene.Press(table, 2, 2);
		Assert.Equal("PlayTable / UnSelect", Fsm.Events[1]);
		// Unselecting does not open the cell on the map.
		Assert.False(Map[2, 2].bWalkable);
	}

	[Fact]
	public void APairJoinedByAPathMatchesAndDrawsTheLine()
	{
		PlayScene.Press(table, 2, 2);
		PlayScene.Press(table, 4, 2);

		Assert.Equal("PlayTable / Match", Fsm.Events[1]);
		Assert.Same(table[2, 2].gameObject, Selected("SelectCardA"));
		Assert.Same(table[4, 2].gameObject, Selected("SelectCardB"));
		VectorLine line = VectorLine.autoLines[VectorLine.autoLines.Count - 1];
		// Cells are 44 apart, column c at x (c - 1) * 44 and row r at y (7 - r) * 44, so the line
		// leaves 2,2 at (44, 220), runs along the empty row 1 at y 264 and drops to 4,2 at (132,
		// 220).
		Assert.Equal(new[] { 44f, 44f, 88f, 132f, 132f }, System.Array.ConvertAll(line.points3, p => p.x));
		Assert.Equal(new[] { 220f, 264f, 264f, 264f, 220f }, System.Array.ConvertAll(line.points3, p => p.y));
	}

	[Fact]
	public void EveryPairOfTheLevelCanBeTakenInTurn()
	{
		// Twelve pairs as column, row cells, in an order where each pair has a path once the
		// earlier pairs are gone.
		int[] presses = { 2,2, 4,2, 6,2, 4,3, 3,2, 3,3, 5,2, 2,5, 6,6, 2,6, 2,4, 4,6, 2,3, 4,5, 6,3, 5,6, 5,3, 6,4, 5,4, 3,6, 3,4, 5,5, 3,5, 6,5 };
		for (int i = 0; i < presses.Length; i += 2)
			PlayScene.Press(table, presses[i], presses[i + 1]);

		Assert.Equal(12, Fsm.Events.FindAll(e => e == "PlayTable / Match").Count);
	}

	[Fact]
	public void EmptyAndObstacleCardsAndPressesOutOfListenerAreIgnored()
	{
		PlayScene.Press(table, 1, 1);
		PlayScene.Press(table, 4, 4);
		// Out of the Listener state even a real card is ignored.
		Fsm.ActiveStateName = "Match";
		PlayScene.Press(table, 2, 2);

		Assert.Empty(Fsm.Events);
	}

	[Fact]
	public void UnequalCardsOrAPairWithNoPathOfThreeRunsDoNotMatch()
	{
		PlayScene.Press(table, 2, 2);
		PlayScene.Press(table, 3, 2);
		// 2,3 and 4,5 are the pair bonus mode picks for each other below, yet no path joins them
		// here.
		PlayScene.Press(table, 2, 3);
		PlayScene.Press(table, 4, 5);

		Assert.Equal(new[] { "PlayTable / Select", "PlayTable / UnMatch", "PlayTable / Select", "PlayTable / UnMatch" }, Fsm.Events);
		// Failed matches leave both cells blocked on the map.
		Assert.False(Map[2, 2].bWalkable);
		Assert.False(Map[3, 2].bWalkable);
		Assert.False(Map[4, 5].bWalkable);
	}

	[Fact]
	public void BonusModeTellsTheCardsAndPairsWithoutAPath()
	{
		table.BonusOn = true;
		Assert.Equal(new[] { "PlayCard / Bonus On" }, table[2, 3].GetComponent<PlayMakerFSM>().Fsm.Events);
		// The obstacle at 4,4 gets no Bonus On event.
		Assert.Empty(table[4, 4].GetComponent<PlayMakerFSM>().Fsm.Events);

		PlayScene.Press(table, 2, 3);

		Assert.Equal(new[] { "PlayTable / Combo Select" }, Fsm.Events);
		// In bonus mode one press is enough: the table picks the partner itself and puts it in
		// SelectCardB.
		Assert.Same(table[4, 5].gameObject, Selected("SelectCardB"));
		table.BonusOn = false;
		Assert.Equal("PlayCard / Bonus Off", table[6, 6].GetComponent<PlayMakerFSM>().Fsm.Events[1]);
	}

	[Fact]
	public void SaveDataIsReadBackByLoadData()
	{
		table[2, 2].IsObstacle = true;
		string saved = table.SaveData();
		table.LoadLevel(0);
		Assert.False(table[2, 2].IsObstacle);

		table.LoadData(new TextAsset(saved));

		Assert.True(table[2, 2].IsObstacle);
		// The loaded board has the saved obstacle at 2,2 besides the one at 4,4, and saving it
		// again gives the same text.
		Assert.Equal(2, table.obstacleCount);
		Assert.Equal(saved, table.SaveData());
	}

	[Fact]
	public void ThePathVisualsFollowTheLastMatch()
	{
		table.mPathObject = new GameObject("Path");
		PlayScene.Press(table, 2, 2);
		PlayScene.Press(table, 4, 2);

		table.TestRenderFindPath();
		// The marker is placed at the second card, 4,2, at depth 50, and left inactive.
		Assert.Equal(new Vector3(132, 220, 50), table.mPathObject.transform.position);
		Assert.False(table.mPathObject.activeSelf);
		table.mPathObject.transform.position = Vector3.zero;
		table.TestRenderFindPath2();
		Assert.Equal(new Vector3(132, 220, 50), table.mPathObject.transform.position);
		Assert.False(table.mPathObject.activeSelf);

		Time.deltaTime = 0.1f;
		table.DrawPath();
		VectorLine line = VectorLine.autoLines[VectorLine.autoLines.Count - 1];
		Assert.Equal(new[] { 6, 6 }, new[] { line.drawStart, line.drawEnd });
	}

	[Fact]
	public void OnDestroyDespawnsTheCardsAndASpawnedCardIsReset()
	{
		table[2, 2].Explode();
		table.gameObject.SendMessage("OnDestroy");

		SpawnPool pool = PoolManager.Pools["Card Pool"];
		// OnDestroy hands every card back to the Card Pool, the exploded one too, moving each
		// under the pool's group and deactivating it.
		Assert.All(table.nodeMap, card => Assert.Same(pool.group, card.transform.parent));
		Assert.All(table.nodeMap, card => Assert.False(card.gameObject.activeSelf));
		PlayCard spawned = pool.Spawn(table.DebugNodeActorPrefab.transform, Vector3.zero, Quaternion.identity).GetComponent<PlayCard>();
		Assert.Contains(spawned, table.nodeMap);
		Assert.False(spawned.IsDestroy);
		// A card spawned from the pool is one of those cards, reset to an empty card that is not
		// destroyed.
		Assert.True(spawned.IsEmpty);
	}

	[Fact]
	public void ACardSendsItsEventsAndShowsItsAlpha()
	{
		PlayCard card = table[2, 2];
		card.Pick();
		card.UnPick();
		card.Explode();

		Assert.True(card.IsDestroy);
		Assert.Equal(new[] { "PlayCard / Pick", "PlayCard / UnPick", "PlayCard / Explode" }, card.GetComponent<PlayMakerFSM>().Fsm.Events);
		card.alpha = 0.5f;
		table.alpha = 0.4f;
		card.gameObject.SendMessage("Update");
		// The sprite alpha is the card's alpha times the table's, 0.5 * 0.4 = 0.2, so a table
		// alpha of 0 hides the card.
		Assert.Equal(0.2f, card.CardSprite.color.a, 5);
		table.alpha = 0;
		card.gameObject.SendMessage("Update");
		Assert.Equal(0f, card.CardSprite.color.a);
	}
}
