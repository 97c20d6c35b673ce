using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's field: a grid of CONST.GRID_COLUMNS × CONST.GRID_ROWS cells of CONST.CELL_SIZE,
/// centred on the world origin, column 0 at the left and row 0 at the top (rows grow downward).
/// Generate builds the shelves of the current level and the Node graph the walkers follow.
/// </summary>
public static class PathClass
{
	/// <summary>
	/// Rows of the two fertilizer piles (targets 0 and 1) and of the top plant (2); the walkers'
	/// end nodes stand in END_COLUMN of these rows, the last cells of the two entry shelves that
	/// Node.Analyze adds at the left (a kamikaze's last jump is toward column 2, a rocket explodes
	/// at the piles in cells (2, 4) and (2, 6)).
	/// </summary>
	public static readonly int[] END_ROWS = { 4, 6, 2 };
	public const int END_COLUMN = 2;

	/// <summary>
	/// The entry column right of the field: a one-cell shelf there is each front start node.
	/// </summary>
	public const int START_COLUMN = 12;

	private static GameObject _root;

	public static float XToCellCenterX(float x)
	{
		return (x + 0.5f - 0.5f * CONST.GRID_COLUMNS) * CONST.CELL_SIZE.x;
	}

	public static float YToCellCenterY(float y)
	{
		return (0.5f * CONST.GRID_ROWS - y - 0.5f) * CONST.CELL_SIZE.y;
	}

	public static float YToCellBottomY(float y)
	{
		return (0.5f * CONST.GRID_ROWS - y - 1f) * CONST.CELL_SIZE.y;
	}

	public static Vector3 XYToCellCenter(float x, float y)
	{
		return new Vector3(XToCellCenterX(x), YToCellCenterY(y), 0);
	}

	/// <summary>
	/// Where a walker stands on the node: the middle of the cell's bottom edge, z 0.
	/// </summary>
	public static Vector3 NodeToCellBottom(Node node)
	{
		return new Vector3(XToCellCenterX(node.x), YToCellBottomY(node.y), 0);
	}

	/// <summary>
	/// Straight flight: the position time seconds after leaving startPosition at startVelocity.
	/// </summary>
	public static Vector3 CalculatePositionLine(Vector3 startPosition, Vector3 startVelocity, float time)
	{
		return startPosition + startVelocity * time;
	}

	/// <summary>
	/// Builds the current level's shelves (GameLogic.shelfPositions), the end cells in END_COLUMN
	/// (added where no level shelf covers them), one start cell in START_COLUMN beside each of
	/// the top three rows whose shelf reaches the right edge, then lets Node.Analyze link the
	/// graph (it adds the two entry shelves at the left). Shelf objects are made from
	/// Prefabs.shelf, decorations from Prefabs.shelfStuff.
	/// </summary>
	public static void Generate()
	{
		Node.Clear();
		Shelf.all.Clear();
		for (int i = 0; i < Node.startNodes.Length; i++)
		{
			Node.startNodes[i] = null;
		}
		for (int i = 0; i < Node.endNodes.Length; i++)
		{
			Node.endNodes[i] = null;
		}
		if (_root != null)
		{
			Object.Destroy(_root);
		}
		_root = new GameObject("Shelves");

		ShelfPosition[] positions = GameLogic.shelfPositions ?? new ShelfPosition[0];
		foreach (ShelfPosition position in positions)
		{
			Shelf.Add(new Shelf(position.x, position.y, position.length));
		}

		for (int k = 0; k < Node.END_COUNT; k++)
		{
			Node end = Find(END_COLUMN, END_ROWS[k]);
			if (end == null)
			{
				Shelf shelf = new Shelf(END_COLUMN, END_ROWS[k], 1);
				Shelf.Add(shelf);
				end = shelf.nodes[0];
			}
			Node.endNodes[k] = end;
		}

		// The rows whose shelf reaches the last column, top to bottom; with fewer than
		// START_COUNT of them the lowest one is used again.
		List<int> rows = new List<int>();
		foreach (Node node in Node.all)
		{
			if (node.x == START_COLUMN - 1 && !rows.Contains(node.y))
			{
				rows.Add(node.y);
			}
		}
		rows.Sort();
		if (rows.Count == 0)
		{
			Debug.LogError("PathClass: no shelf reaches column " + (START_COLUMN - 1));
			rows.Add(END_ROWS[0]);
		}
		for (int k = 0; k < Node.START_COUNT; k++)
		{
			int row = rows[Mathf.Min(k, rows.Count - 1)];
			Node start = Find(START_COLUMN, row);
			if (start == null)
			{
				Shelf shelf = new Shelf(START_COLUMN, row, 1);
				Shelf.Add(shelf);
				start = shelf.nodes[0];
			}
			Node.startNodes[k] = start;
		}

		Node.Analyze();

		foreach (Shelf shelf in Shelf.all)
		{
			shelf.Show(_root.transform);
		}
		ShelfStuff[] stuffs = GameLogic.shelfStuffs ?? new ShelfStuff[0];
		foreach (ShelfStuff stuff in stuffs)
		{
			if (Prefabs.shelfStuff != null && stuff.type >= 0 && stuff.type < Prefabs.shelfStuff.Length && Prefabs.shelfStuff[stuff.type] != null)
			{
				GameObject go = Object.Instantiate(Prefabs.shelfStuff[stuff.type]);
				go.transform.parent = _root.transform;
				go.transform.position = new Vector3(XToCellCenterX(stuff.x), YToCellBottomY(stuff.y), 1f);
				go.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The node at cell (x, y), or null.
	/// </summary>
	public static Node Find(int x, int y)
	{
		if (Node.all == null)
		{
			return null;
		}
		foreach (Node node in Node.all)
		{
			if (node.x == x && node.y == y)
			{
				return node;
			}
		}
		return null;
	}
}
