using System;
using System.Globalization;

/// <summary>
/// Frogs of a level: at most frogCount at once, one more every frogMinTime to frogMaxTime
/// seconds. A count or maximum time of 0 turns frogs off.
/// </summary>
[System.Serializable]
public class FrogParameter {
	public int frogCount;
	public float frogMinTime;
	public float frogMaxTime;

	public FrogParameter() : this(0, 0, 0) {
	}

	public FrogParameter(int frogCount, float frogMinTime, float frogMaxTime) {
		this.frogCount = frogCount;
		this.frogMinTime = frogMinTime;
		this.frogMaxTime = frogMaxTime;
	}

	public FrogParameter(string data) {
		// Format is "frogCount frogMinTime frogMaxTime"; anything after "/" is ignored and missing
		// fields are 0.
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		frogCount = (fields.Length <= 0 ? 0 : int.Parse(fields[0]));
		frogMinTime = (fields.Length <= 1 ? 0 : float.Parse(fields[1], CultureInfo.InvariantCulture));
		frogMaxTime = (fields.Length <= 2 ? 0 : float.Parse(fields[2], CultureInfo.InvariantCulture));
	}

	public override string ToString() {
		string result = string.Empty;
		result += frogCount.ToString() + " ";
		result += frogMinTime.ToString(CultureInfo.InvariantCulture) + " ";
		result += frogMaxTime.ToString(CultureInfo.InvariantCulture);
		return result;
	}
}
