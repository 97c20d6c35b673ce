using System;

/// <summary>
/// How many paratroopers a pilot and a red baron drop.
/// </summary>
[System.Serializable]
public class DescentParameter {
	public int countPilot;
	public int countBaron;

	public DescentParameter() : this(1, 1) {
	}

	public DescentParameter(int countPilot, int countBaron) {
		this.countPilot = countPilot;
		this.countBaron = countBaron;
	}

	public DescentParameter(string data) {
		// Format is "countPilot countBaron"; anything after "/" is ignored and missing fields keep
		// the default constructor's values.
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		countPilot = (fields.Length <= 0 ? 1 : int.Parse(fields[0]));
		countBaron = (fields.Length <= 1 ? 1 : int.Parse(fields[1]));
	}

	public override string ToString() {
		string result = string.Empty;
		result += countPilot.ToString() + " ";
		result += countBaron;
		return result;
	}
}
