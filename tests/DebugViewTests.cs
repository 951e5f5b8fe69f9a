/*
 * Drives the A* debug views through the engine messages the scene would send: a view is built from
 * a tile prefab, a key is held or released for one Update, tiles are pressed, and the tile sprite
 * ids and score texts are read back. As the first case shows, s marks the start, g the goal and a
 * walls, while Return searches, Alpha1 takes one step, Backspace clears the search and then the
 * start and goal, and Escape clears walls. Cells are addressed from 1, as column then row.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DebugViewTests
{
	/// <summary>
	/// Sprite ids the assertions expect, named by the colour each tile shows.
	/// </summary>
	const int Blue = 0, Gray = 1, Yellow = 2, Red = 3, Green = 4, Black = 5, White = 6;

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// The tile prefab as the scene holds it.
	/// </summary>
	static GameObject Tile<T>() where T : AStarNodeActor, new()
	{
		GameObject tile = new GameObject("Tile");
		T actor = tile.AddComponent<T>();
		tile.AddComponent<AStarNodeController>();
		Child(tile, "Sprite").AddComponent<tk2dSprite>();
		// Each score text sits on its own child object, so the actor can hide a text by
		// deactivating that object, as the last case checks.
		actor.FTextMesh = Child(tile, "F").AddComponent<tk2dTextMesh>();
		actor.GTextMesh = Child(tile, "G").AddComponent<tk2dTextMesh>();
		actor.HTextMesh = Child(tile, "H").AddComponent<tk2dTextMesh>();
		SachunNodeActor sachun = actor as SachunNodeActor;
		if (sachun != null) sachun.CTextMesh = Child(tile, "C").AddComponent<tk2dTextMesh>();
		return tile;
	}

	static T View<T, TTile>(int columns, int rows) where T : DebugAStarMap, new() where TTile : AStarNodeActor, new()
	{
		T view = new GameObject("View").AddComponent<T>();
		view.DebugNodeActorPrefab = Tile<TTile>();
		view.columnSize = columns;
		view.rowSize = rows;
		view.neighborCount = 4;
		// The view's Start comes before the loop because the loop walks the tiles parented under
		// the view; each tile then gets its own Start.
		view.gameObject.SendMessage("Start");
		foreach (Transform tile in view.transform) tile.gameObject.SendMessage("Start");
		return view;
	}

	static void Frame(DebugAStarMap view, string down, params string[] up)
	{
		// Input is cleared right after the Update, so a key counts as down or up for that one
		// frame only.
		Input.SetFrame(down == null ? new string[0] : new[] { down }, up);
		view.gameObject.SendMessage("Update");
		Input.SetFrame(new string[0], new string[0]);
	}

	static void Press(DebugAStarMap view, params int[] cells)
	{
		// Cells come in column, row pairs; each press sends OnPress true then false, as a tap
		// would.
		for (int i = 0; i < cells.Length; i += 2)
		{
			GameObject tile = view[cells[i], cells[i + 1]].gameObject;
			tile.SendMessage("OnPress", true);
			tile.SendMessage("OnPress", false);
		}
	}

	static int Sprite(DebugAStarMap view, int column, int row)
	{
		return view[column, row].DebugSprite.spriteId;
	}

	static List<int> Row(DebugAStarMap view, int row)
	{
		List<int> sprites = new List<int>();
		for (int column = 1; column <= view.columnSize; column++) sprites.Add(Sprite(view, column, row));
		return sprites;
	}

	[Fact]
	public void DebugAStarMapSetsUpSearchesStepsAndResets()
	{
		DebugAStarMap view = View<DebugAStarMap, AStarNodeActor>(4, 3);
		Assert.Equal(new Vector3(0, 88, -1), view[1, 1].transform.localPosition);
		Frame(view, "s");
		Press(view, 1, 1);
		Frame(view, "g", "s");
		Press(view, 4, 1);
		Frame(view, "a", "g");
		// Pressing 1,1 while a is held still leaves the start Yellow, as the assertion below
		// shows.
		Press(view, 2, 1, 2, 2, 1, 1);
		Frame(view, null, "a");
		// 2,2 was pressed under a and now again with no key held; it ends Black like untouched
		// cells, while 2,1, pressed only under a, stays Gray.
		Press(view, 2, 2);
		Assert.Equal(new[] { Yellow, Gray, Black, Red }, Row(view, 1));
		Assert.Equal(Black, Sprite(view, 2, 2));

		Frame(view, null, "Return");
		// The wall at 2,1 sends the path down through row 2, so that row is all White.
		Assert.Equal(new[] { Yellow, Gray, Green, Red }, Row(view, 1));
		Assert.Equal(new[] { White, White, White, White }, Row(view, 2));
		Assert.Equal(new[] { Blue, Blue, Blue, Blue }, Row(view, 3));
		// At 2,2, G is 20 for the two steps from 1,1 through 1,2, H is 30 for the three steps left
		// to 4,1, and F is their sum, 50.
		Assert.Equal(new[] { "50", "20", "30" }, new[] { view[2, 2].FTextMesh.text, view[2, 2].GTextMesh.text, view[2, 2].HTextMesh.text });

		Frame(view, null, "Backspace");
		Assert.Equal(new[] { Yellow, Gray, Black, Red }, Row(view, 1));
		Frame(view, null, "Alpha1");
		Frame(view, null, "Alpha1");
		// After two Alpha1 steps 1,2 is Green while 2,2 and 1,3 are Blue.
		Assert.Equal(new[] { Green, Blue, Black, Black }, Row(view, 2));
		Assert.Equal(Blue, Sprite(view, 1, 3));

		Frame(view, null, "Backspace");
		Frame(view, null, "Backspace");
		// The second Backspace also clears the start and goal; only the wall at 2,1 stays Gray.
		Assert.Equal(new[] { Black, Gray, Black, Black }, Row(view, 1));
		Frame(view, null, "Escape");
		Assert.Equal(Black, Sprite(view, 2, 1));

		// The S button stands for holding s: the next press, with no key held, marks 1,1 as the
		// start.
		GUI.Click("S");
		view.gameObject.SendMessage("OnGUI");
		Press(view, 1, 1);
		Frame(view, "g");
		Press(view, 4, 1);
		Frame(view, null, "Return");
		// With the wall gone after Escape, the path runs straight along row 1.
		Assert.Equal(new[] { Yellow, White, White, Red }, Row(view, 1));
	}

	[Fact]
	public void SachunTestSystemShowsCornerScoresAndRefusesAFourRunGoal()
	{
		SachunTestSystem view = View<SachunTestSystem, SachunNodeActor>(3, 3);
		Frame(view, "a");
		// These walls leave one route from 1,1 to 3,3, via 2,1, 2,2 and 3,2, which takes four
		// straight runs.
		Press(view, 3, 1, 1, 2, 1, 3, 2, 3);
		Frame(view, "s", "a");
		Press(view, 1, 1);
		Frame(view, "g", "s");
		Press(view, 3, 3);

		Frame(view, null, "Return");
		Assert.DoesNotContain(White, Row(view, 2));

		Frame(view, null, "Escape");
		// No key is held, yet this press makes 3,1 the goal: g went down earlier and was never
		// released.
		Press(view, 3, 1);
		Frame(view, "s");
		Press(view, 1, 1);
		Frame(view, null, "Return");
		Assert.Equal(new[] { Yellow, White, Red }, Row(view, 1));
		// The middle tile of the straight path from 1,1 to 3,1 shows 1 in its C text.
		Assert.Equal("1", view[2, 1].CTextMesh.text);
	}

	[Fact]
	public void ATileShowsItsTypeAndReportsPressesAndDrags()
	{
		SachunNodeActor actor = ((GameObject)Object.Instantiate(Tile<SachunNodeActor>(), Vector3.zero, Quaternion.identity)).GetComponent<SachunNodeActor>();
		actor.FScore = 7;
		// Setting Type picks the sprite: CloseNode shows Green with the F and C texts visible, and
		// PathNode hides the F text.
		actor.Type = AStarNodeActor.NodeType.CloseNode;
		Assert.Equal(Green, actor.DebugSprite.spriteId);
		Assert.True(actor.FTextMesh.gameObject.activeSelf);
		Assert.True(actor.CTextMesh.gameObject.activeSelf);
		actor.Type = AStarNodeActor.NodeType.PathNode;
		Assert.False(actor.FTextMesh.gameObject.activeSelf);

		// Init returns the tile to Walkable and writes 0 over the F score of 7.
		actor.Init();
		Assert.Equal(AStarNodeActor.NodeType.Walkable, actor.Type);
		Assert.Equal("0", actor.FTextMesh.text);

		List<string> events = new List<string>();
		AStarNodeController controller = actor.GetComponent<AStarNodeController>();
		controller.E_PadPress += (a, pressed) => events.Add((a == actor) + " " + pressed);
		controller.E_PadDrag += (a, dx, dy) => events.Add(dx + "," + dy);
		UICamera.currentTouch.pos = new Vector2(10, 20);
		controller.OnPress(true);
		UICamera.currentTouch.pos = new Vector2(15, 27);
		// The drag is measured from the press point, not from the delta passed in: 15 - 10 = 5 and
		// 27 - 20 = 7.
		actor.gameObject.SendMessage("OnDrag", Vector2.zero);
		Assert.Equal(new[] { "True True", "5,7" }, events);
	}
}
