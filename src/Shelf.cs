using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of cells the walkers stand on: length cells from (x, y) to the right. Add puts its
/// nodes into Node.all; Show makes its object from Prefabs.shelf.
/// </summary>
public class Shelf
{
	public static List<Shelf> all = new List<Shelf>();

	public int x;
	public int y;
	public int length;
	public List<Node> nodes = new List<Node>();
	public GameObject gameObject;

	public Shelf(int x, int y, int length)
	{
		this.x = x;
		this.y = y;
		this.length = length;
		for (int i = 0; i < length; i++)
		{
			nodes.Add(new Node(x + i, y, this));
		}
	}

	public static Shelf Add(Shelf shelf)
	{
		all.Add(shelf);
		foreach (Node node in shelf.nodes)
		{
			Node.Add(node);
		}
		return shelf;
	}

	/// <summary>
	/// Makes the shelf's board under its cells: Prefabs.shelf stretched over the length, its top
	/// at the cells' bottom edge. Shelves wholly outside the field get no board.
	/// </summary>
	public void Show(Transform parent)
	{
		if (Prefabs.shelf == null || x + length <= 0 || x >= CONST.GRID_COLUMNS)
		{
			return;
		}
		gameObject = Object.Instantiate(Prefabs.shelf);
		gameObject.name = "Shelf " + x + " " + y + " " + length;
		gameObject.transform.parent = parent;
		gameObject.transform.position = new Vector3(0.5f * (PathClass.XToCellCenterX(x) + PathClass.XToCellCenterX(x + length - 1)), PathClass.YToCellBottomY(y), 1f);
		Vector3 scale = gameObject.transform.localScale;
		scale.x *= length * CONST.CELL_SIZE.x;
		gameObject.transform.localScale = scale;
		gameObject.SetActive(true);
	}

	public override string ToString()
	{
		return string.Format("Shelf(x = {0}, y = {1}, length = {2})", x, y, length);
	}
}
