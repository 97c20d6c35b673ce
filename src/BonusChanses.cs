using System;
using System.Globalization;

/// <summary>
/// Bonus drops of a level: how many bonuses it holds in all (totalCount) and the weight of each
/// BONUS_TYPE, indexed by the enum value. Normalize scales the weights to sum to 1.
/// </summary>
[System.Serializable]
public class BonusChanses {
	public int totalCount;
	public float[] chanses;

	public BonusChanses() : this(0, new float[0]) {
	}

	public BonusChanses(int totalCount, float[] chanses) {
		this.totalCount = totalCount;
		this.chanses = new float[Enum.GetValues(typeof(BONUS_TYPE)).Length];
		for (int i = 0; i < this.chanses.Length && i < chanses.Length; i++) {
			this.chanses[i] = chanses[i];
		}
	}

	public BonusChanses(string data) {
		// Format is "totalCount w0 w1 ..." with one weight per BONUS_TYPE in enum order; anything
		// after "/" is ignored and missing weights are 0.
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		totalCount = (fields.Length <= 0 ? 0 : int.Parse(fields[0]));
		chanses = new float[Enum.GetValues(typeof(BONUS_TYPE)).Length];
		for (int i = 0; i < chanses.Length; i++) {
			chanses[i] = (fields.Length <= i + 1 ? 0 : float.Parse(fields[i + 1], CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Scales the weights so they sum to 1. Negative weights count as 0; all-zero weights stay 0.
	/// </summary>
	public void Normalize() {
		float sum = 0;
		for (int i = 0; i < chanses.Length; i++) {
			if (chanses[i] < 0) {
				chanses[i] = 0;
			}
			sum += chanses[i];
		}
		if (sum <= 0) {
			return;
		}
		for (int i = 0; i < chanses.Length; i++) {
			chanses[i] /= sum;
		}
	}

	public override string ToString() {
		string result = totalCount.ToString();
		for (int i = 0; i < chanses.Length; i++) {
			result += " " + chanses[i].ToString(CultureInfo.InvariantCulture);
		}
		return result;
	}
}
