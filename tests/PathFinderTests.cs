/*
 * Checks AStarMap and SachunMap searches on small grids built in code, with cells addressed from 1
 * as column, row pairs. FindPath takes start, goal and a step budget, and the result is read from
 * PathNodes, which lists the path from the goal back to the start.
 */
using Xunit;

public class PathFinderTests
{
	static AStarMap Grid(int columns, int rows, int neighbors, params int[] walls)
	{
		AStarMap map = new AStarMap(columns, rows, neighbors);
		for (int i = 0; i < walls.Length; i += 2) map[walls[i], walls[i + 1]].bWalkable = false;
		return map;
	}

	static SachunMap OnlyWalkable(int columns, int rows, params int[] cells)
	{
		SachunMap map = new SachunMap(columns, rows, 4, 3, 4);
		// Every cell starts blocked, so only the listed pairs are open.
		foreach (AStarNode node in map.Map) node.bWalkable = false;
		for (int i = 0; i < cells.Length; i += 2) map[cells[i], cells[i + 1]].bWalkable = true;
		return map;
	}

	[Fact]
	public void AStarFindsTheStraightPathGoalFirst()
	{
		AStarMap map = Grid(5, 5, 4);

		Assert.True(map.FindPath(1, 1, 3, 1, 999));
		Assert.Equal(new[] { 3, 2, 1 }, map.PathNodes.ConvertAll(n => n.x));
		Assert.All(map.PathNodes, n => Assert.Equal(1, n.y));
	}

	[Fact]
	public void AStarRoutesAroundAWall()
	{
		AStarMap map = Grid(3, 3, 4, 2, 1, 2, 2);

		Assert.True(map.FindPath(1, 1, 3, 1, 999));
		Assert.Equal(7, map.PathNodes.Count);
		// With 2,1 and 2,2 walled the route is 1,1, 1,2, 1,3, 2,3, 3,3, 3,2, 3,1: seven nodes.
		Assert.DoesNotContain(map.PathNodes, n => n.x == 2 && n.y < 3);
	}

	[Fact]
	public void AStarGivesUpWhenTheStepBudgetRunsOut()
	{
		AStarMap map = Grid(5, 5, 4);

		// A budget of 1 stops after one step with no path; the same map then succeeds with a
		// larger budget.
		Assert.False(map.FindPath(1, 1, 5, 5, 1));
		Assert.Equal(1, map.FindCost);
		Assert.Empty(map.PathNodes);
		Assert.True(map.FindPath(1, 1, 5, 5, 999));
	}

	[Fact]
	public void AStartWithNoOpenNeighbourFails()
	{
		Assert.False(Grid(3, 3, 4, 2, 1, 1, 2).FindPath(1, 1, 3, 3, 999));
		Assert.False(OnlyWalkable(3, 3, 1, 1, 3, 3).FindPath(1, 1, 3, 3, 999));
	}

	[Fact]
	public void EightNeighboursStepDiagonallyFourDoNot()
	{
		AStarMap eight = Grid(3, 3, 8);
		AStarMap four = Grid(3, 3, 4);

		Assert.True(eight.FindPath(1, 1, 3, 3, 999));
		Assert.True(four.FindPath(1, 1, 3, 3, 999));
		// Diagonal steps give 1,1, 2,2, 3,3; four neighbours need five cells.
		Assert.Equal(3, eight.PathNodes.Count);
		Assert.Equal(5, four.PathNodes.Count);
	}

	[Fact]
	public void SachunJoinsAPairByThreeStraightRuns()
	{
		SachunMap map = OnlyWalkable(3, 2, 1, 2, 1, 1, 2, 1, 3, 1, 3, 2);

		Assert.True(map.FindPath(1, 2, 3, 2, 999));
		// The open cells go up, across and down: three runs through five nodes.
		Assert.Equal(5, map.PathNodes.Count);
	}

	[Fact]
	public void SachunRefusesAPairThatNeedsFourRuns()
	{
		SachunMap map = OnlyWalkable(3, 3, 1, 1, 2, 1, 2, 2, 3, 2, 3, 3);

		// Right, down, right, down makes four runs, so the pair is refused.
		Assert.False(map.FindPath(1, 1, 3, 3, 999));
		Assert.Empty(map.PathNodes);
	}
}
