using System;

/// <summary>
/// A decoration standing on a shelf: the cell (x, y) it stands in and its kind, an index into
/// the scene's list of shelf decorations.
/// </summary>
[System.Serializable]
public class ShelfStuff {
	public int x;
	public int y;
	public int type;

	public ShelfStuff() : this(0, 0, 0) {
	}

	public ShelfStuff(int x, int y, int type) {
		this.x = x;
		this.y = y;
		this.type = type;
	}

	public ShelfStuff(string data) {
		// Format is "x y type"; anything after "/" is ignored and missing fields are 0.
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		x = (fields.Length <= 0 ? 0 : int.Parse(fields[0]));
		y = (fields.Length <= 1 ? 0 : int.Parse(fields[1]));
		type = (fields.Length <= 2 ? 0 : int.Parse(fields[2]));
	}

	public override string ToString() {
		string result = string.Empty;
		result += x.ToString() + " ";
		result += y.ToString() + " ";
		result += type;
		return result;
	}
}
