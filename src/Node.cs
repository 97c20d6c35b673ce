/*
 * Builds a directed graph over shelf grid cells held in the static all list. Analyze sorts nodes
 * by x and links each node to later nodes it can step to, once for each of the three end nodes. It
 * then links nodes backward toward the cell (11, 4) in a fourth slot. The node arrays and the list
 * are static and stay shared until Clear.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class Node {
	public const int START_COUNT = 3;
	public const int END_COUNT = 3;

	/// <summary>
	/// Slots 3 and 4 are filled by Analyze with the cells (-1, 4) and (-1, 6).
	/// </summary>
	public static Node[] startNodes = new Node[START_COUNT + 2];
	public static Node[] endNodes = new Node[END_COUNT + 1];
	public static List<Node> all = null;

	public int x;
	public int y;

	public Shelf shelf;
	/// <summary>
	/// Entry k lists linked nodes through which a chain leads back to endNodes[k], with at most one
	/// per shelf. Entry END_COUNT is filled by the reverse pass toward (11, 4).
	/// </summary>
	public List<Node>[] shelfNodes = new List<Node>[END_COUNT + 1]{
		new List<Node>(), new List<Node>(), new List<Node>(), new List<Node>()
	};

	public bool isBusy;

	public Node(int x, int y, Shelf shelf) {
		this.x = x;
		this.y = y;
		this.shelf = shelf;
		this.isBusy = false;
	}

	public override string ToString() {
		return string.Format("Node(x = {0}, y = {1})", x, y);
	}

	public static Node Add(Node node) {
		if (all == null) all = new List<Node>();
		all.Add(node);
		return node;
	}

	public static void Sort() {
		all.Sort(new CompareNode());
	}

	private static bool CanMoveFromNextNode(Node currentNode, Node nextNode) {
		// Nodes on the same shelf only connect to the adjacent cell
		if (currentNode.shelf == nextNode.shelf || nextNode.x == 12) {
			return (currentNode.y == nextNode.y && currentNode.x == nextNode.x - 1);
		}

		// Across shelves, a step moves right by one to three columns and up to two rows, from
		// columns 1 to 10. For example, (4, 5) reaches (6, 5) or (7, 5) but not (5, 5).
		return ((currentNode.x >= 1 && currentNode.x < 11) &&
			(
				(currentNode.y == nextNode.y - 2 && (currentNode.x == nextNode.x - 1 || currentNode.x == nextNode.x - 2)) ||
				(currentNode.y == nextNode.y - 1 && (currentNode.x == nextNode.x - 1 || currentNode.x == nextNode.x - 2 || currentNode.x == nextNode.x - 3)) ||
				(currentNode.y == nextNode.y && (currentNode.x == nextNode.x - 2 || currentNode.x == nextNode.x - 3)) ||
				(currentNode.y == nextNode.y + 1 && (currentNode.x == nextNode.x - 2 || currentNode.x == nextNode.x - 3)) ||
				(currentNode.y == nextNode.y + 2 && (currentNode.x == nextNode.x - 1 || currentNode.x == nextNode.x - 2))
			)
		);
	}

	private static bool CanMoveFromNextNodeReverse(Node currentNode, Node nextNode) {
		if (currentNode.shelf == nextNode.shelf) {
			return (currentNode.y == nextNode.y && currentNode.x == nextNode.x + 1);
		}

		// Mirrors the forward test toward lower x, and the source must be at column 3 or higher;
		// there is no column-12 case.
		return ((currentNode.x >= 3) &&
			(
			(currentNode.y == nextNode.y - 2 && (currentNode.x == nextNode.x + 1 || currentNode.x == nextNode.x + 2)) ||
			(currentNode.y == nextNode.y - 1 && (currentNode.x == nextNode.x + 1 || currentNode.x == nextNode.x + 2 || currentNode.x == nextNode.x + 3)) ||
			(currentNode.y == nextNode.y && (currentNode.x == nextNode.x + 2 || currentNode.x == nextNode.x + 3)) ||
			(currentNode.y == nextNode.y + 1 && (currentNode.x == nextNode.x + 2 || currentNode.x == nextNode.x + 3)) ||
			(currentNode.y == nextNode.y + 2 && (currentNode.x == nextNode.x + 1 || currentNode.x == nextNode.x + 2))
			)
		);
	}

	public static void Analyze() {
		Sort();
		
		for (int i = 0; i < all.Count; i++) {
			Node sourceNode = all[i];

			bool[] reachesEnd = new bool[END_COUNT];
			for (int k = 0; k < END_COUNT; k++) {
				reachesEnd[k] = (sourceNode == endNodes[k] || sourceNode.shelfNodes[k].Count > 0);
			}

			List<Shelf>[] shelfList = new List<Shelf>[] {
				new List<Shelf>(), new List<Shelf>(), new List<Shelf>()
			};
			for (int j = i + 1; j < all.Count; j++) {
				Node nextNode = all[j];
				if (CanMoveFromNextNode(sourceNode, nextNode)) {
					for (int k = 0; k < END_COUNT; k++) {
						// shelfList lets each source link to only the first qualifying node on
						// each shelf per end. Any older link from the source's shelf is replaced.
						if (reachesEnd[k] && !shelfList[k].Contains(nextNode.shelf)) {
							for (int m = nextNode.shelfNodes[k].Count - 1; m >= 0; m--) {
								var linkedNode = nextNode.shelfNodes[k][m];
								if (linkedNode.shelf == sourceNode.shelf) {
									nextNode.shelfNodes[k].Remove(linkedNode);
								}
							}
							nextNode.shelfNodes[k].Add(sourceNode);
							shelfList[k].Add(nextNode.shelf);
						}
					}
				}
			}
		}
		Shelf.Add(new Shelf(-1, 4, 4));
		Shelf.Add(new Shelf(-1, 6, 4));
		Sort();

		for (var i = all.Count - 1; i >= 0; i--) {
			Node sourceNode = all[i];
			// The three end nodes are skipped. The cell (11, 4) becomes endNodes[3] and seeds the
			// reverse chain, and each node linked toward it passes the link on to lower-x nodes.
			if (sourceNode != endNodes[0] && sourceNode != endNodes[1] && sourceNode != endNodes[2]) {
				if (sourceNode.x == 11 && sourceNode.y == 4) {
					endNodes[3] = sourceNode;
				}
				if (sourceNode.x == -1 && sourceNode.y == 4) {
					startNodes[3] = sourceNode;
				}
				if (sourceNode.x == -1 && sourceNode.y == 6) {
					startNodes[4] = sourceNode;
				}
				bool hasReferens = (sourceNode.x == 11 && sourceNode.y == 4) || sourceNode.shelfNodes[END_COUNT].Count > 0;
				List<Shelf> shelfList = new List<Shelf>();
				for (int j = i - 1; j >= 0; j--) {
					Node prevNode = all[j];
					if (CanMoveFromNextNodeReverse(sourceNode, prevNode) && hasReferens && !shelfList.Contains(prevNode.shelf)) {
						for (int m = prevNode.shelfNodes[END_COUNT].Count - 1; m >= 0; m--) {
							var linkedNode = prevNode.shelfNodes[END_COUNT][m];
							if (linkedNode.shelf == sourceNode.shelf) {
								prevNode.shelfNodes[END_COUNT].Remove(linkedNode);
							}
						}
						prevNode.shelfNodes[END_COUNT].Add(sourceNode);
						shelfList.Add(prevNode.shelf);
					}
				}
			}
		}
	}

	public static void Clear() {
		if (all != null) {
			for (int i = 0; i < all.Count; i++) {
				all[i] = null;
			}
			all = null;
		}
	}

	class CompareNode : IComparer<Node> {
		public int Compare(Node x, Node y) {
			// Orders by x only, and List.Sort is unstable, so nodes in the same column can come in
			// any order.
			return x.x - y.x;
		}
	}

}
