/*
 * Holds the level text assets for each location; the indexer maps 0–3 to location1–location4 and
 * any other index to null, and the first instance read through it is stored in the static _this.
 */
using UnityEngine;

public class AllLevels: MonoBehaviour
{
	private static AllLevels _this;

	public TextAsset introLevel;
	public TextAsset[] location1;
	public TextAsset[] location2;
	public TextAsset[] location3;
	public TextAsset[] location4;

	public TextAsset[] this[int index]
	{
		get
		{
			if(_this == null)
			{
				_this = this;
			}

			TextAsset[] locationLevels = null;
			switch(index)
			{
				case 0:
					locationLevels = location1;
					break;
				case 1:
					locationLevels = location2;
					break;
				case 2:
					locationLevels = location3;
					break;
				case 3:
					locationLevels = location4;
					break;
			}

			return locationLevels;
		}
	}
}
