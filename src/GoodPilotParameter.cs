using System;
using System.Globalization;

/// <summary>
/// Time ranges, in seconds, between the helper pilot's and the helper baron's appearances. A
/// maximum time of 0 turns that helper off.
/// </summary>
[System.Serializable]
public class GoodPilotParameter {
	public float pilotMinTime;
	public float pilotMaxTime;
	public float baronMinTime;
	public float baronMaxTime;

	public GoodPilotParameter() : this(0, 0, 0, 0) {
	}

	public GoodPilotParameter(float pilotMinTime, float pilotMaxTime, float baronMinTime, float baronMaxTime) {
		this.pilotMinTime = pilotMinTime;
		this.pilotMaxTime = pilotMaxTime;
		this.baronMinTime = baronMinTime;
		this.baronMaxTime = baronMaxTime;
	}

	public GoodPilotParameter(string data) {
		// Format is "pilotMinTime pilotMaxTime baronMinTime baronMaxTime"; anything after "/" is
		// ignored and missing fields are 0.
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		pilotMinTime = (fields.Length <= 0 ? 0 : float.Parse(fields[0], CultureInfo.InvariantCulture));
		pilotMaxTime = (fields.Length <= 1 ? 0 : float.Parse(fields[1], CultureInfo.InvariantCulture));
		baronMinTime = (fields.Length <= 2 ? 0 : float.Parse(fields[2], CultureInfo.InvariantCulture));
		baronMaxTime = (fields.Length <= 3 ? 0 : float.Parse(fields[3], CultureInfo.InvariantCulture));
	}

	public override string ToString() {
		string result = string.Empty;
		result += pilotMinTime.ToString(CultureInfo.InvariantCulture) + " ";
		result += pilotMaxTime.ToString(CultureInfo.InvariantCulture) + " ";
		result += baronMinTime.ToString(CultureInfo.InvariantCulture) + " ";
		result += baronMaxTime.ToString(CultureInfo.InvariantCulture);
		return result;
	}
}
