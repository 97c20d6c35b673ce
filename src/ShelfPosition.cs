using System;

/// <summary>
/// One shelf of the level on the 12 × 8 cell grid: its leftmost cell (x, y) and its length in
/// cells, the arguments of Shelf(x, y, length).
/// </summary>
[System.Serializable]
public class ShelfPosition {
	public int x;
	public int y;
	public int length;

	public ShelfPosition() : this(0, 0, 1) {
	}

	public ShelfPosition(int x, int y, int length) {
		this.x = x;
		this.y = y;
		this.length = length;
	}

	public ShelfPosition(string data) {
		// Format is "x y length"; anything after "/" is ignored. A missing length is 1.
		var temp = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		x = (temp.Length <= 0 ? 0 : int.Parse(temp[0]));
		y = (temp.Length <= 1 ? 0 : int.Parse(temp[1]));
		length = (temp.Length <= 2 ? 1 : int.Parse(temp[2]));
	}

	public override string ToString() {
		string result = string.Empty;
		result += x.ToString() + " ";
		result += y.ToString() + " ";
		result += length;
		return result;
	}
}
