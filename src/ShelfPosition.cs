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
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		x = (fields.Length <= 0 ? 0 : int.Parse(fields[0]));
		y = (fields.Length <= 1 ? 0 : int.Parse(fields[1]));
		length = (fields.Length <= 2 ? 1 : int.Parse(fields[2]));
	}

	public override string ToString() {
		string result = string.Empty;
		result += x.ToString() + " ";
		result += y.ToString() + " ";
		result += length;
		return result;
	}
}
