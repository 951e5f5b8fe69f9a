// The start: does the engine's part of the play scene (the card prefab, the card pool, the table
// with its FSM and level list), loads level 1, then presses the cards named on the command line as
// column,row and prints what the table did.
using System;
using System.IO;
using UnityEngine;
using PathologicalGames;
using Vectrosity;

public static class PlayScene
{
	public static PlayTable Build()
	{
		GameObject prefab = new GameObject("Card");
		prefab.AddComponent<PlayCard>();
		prefab.AddComponent<PlayCardController>();
		prefab.AddComponent<PlayMakerFSM>();
		GameObject sprite = new GameObject("Sprite (Card)");
		sprite.AddComponent<tk2dSprite>();
		sprite.transform.parent = prefab.transform;

		PoolManager.Pools.Create("Card Pool");

		GameObject tableObject = new GameObject("PlayTable");
		PlayTable table = tableObject.AddComponent<PlayTable>();
		table.DebugNodeActorPrefab = prefab;
		tableObject.AddComponent<PlayMakerFSM>().Fsm.ActiveStateName = "Listener";
		table.levelManager = tableObject.AddComponent<LevelManager>();
		string level = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels", "Level1.xml"));
		table.levelManager.levelList = new LevelManager.Data[] { new LevelManager.Data { level = 1, data = new TextAsset(level) } };

		tableObject.SendMessage("Start");
		foreach (PlayCard card in table.nodeMap) card.gameObject.SendMessage("Start");
		table.StartCoroutine("AsyncLoadLevel", 0);
		return table;
	}

	/// <summary>
	/// Presses and releases a card, as NGUI would.
	/// </summary>
	public static void Press(PlayTable table, int column, int row)
	{
		GameObject card = table[column, row].gameObject;
		card.SendMessage("OnPress", true);
		card.SendMessage("OnPress", false);
	}

	static void Main(string[] args)
	{
		PlayTable table = Build();
		for (int row = 1; row <= table.rowSize; row++)
		{
			string line = string.Empty;
			for (int column = 1; column <= table.columnSize; column++)
			{
				PlayCard card = table[column, row];
				line += card.IsEmpty ? "  ." : card.IsObstacle ? "  #" : string.Format("{0,3}", card.Index);
			}
			System.Console.WriteLine(line);
		}

		PlayMakerFSM fsm = table.GetComponent<PlayMakerFSM>();
		foreach (string arg in args)
		{
			string[] cell = arg.Split(',');
			int events = fsm.Fsm.Events.Count, lines = VectorLine.autoLines.Count;
			Press(table, int.Parse(cell[0]), int.Parse(cell[1]));
			System.Console.WriteLine("Press " + arg + ": " + string.Join(", ", fsm.Fsm.Events.GetRange(events, fsm.Fsm.Events.Count - events)));
			for (int i = lines; i < VectorLine.autoLines.Count; i++)
				System.Console.WriteLine("Line: " + string.Join(" ", VectorLine.autoLines[i].points3));
		}
	}
}
