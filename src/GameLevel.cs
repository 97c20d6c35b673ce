using System;
using System.Collections.Generic;
using System.Globalization;
using TorreNorExtensions;

/// <summary>
/// One level as read from its text file. The text is split into sections: a line holding only a
/// FILE_MODE name (other than DEFAULT and TOTAL) starts that section, and each following line is
/// read by the section's parser until the next section name. Anything after "//" is a comment,
/// blank lines are skipped, and lines before the first section are ignored. A section that is
/// missing keeps the defaults below.
///
/// PLANTS: PLANT_TYPE names, one or more a line, in FINAL_SHELF_POSITION order (TOP, MIDDLE,
/// BOTTOM). BONUS_CHANCES: one BonusChanses line. SHELF_POSITIONS, SHELF_STUFF: one ShelfPosition
/// or ShelfStuff a line. DESCENT_PARAMETER, KAMIKAZE_PARAMETER, GOOD_PILOT_PARAMETER, FROG: one
/// line for that parameter class. CARROT_PARAMETER: the carrot kill count. ENEMY_APPEARANCE,
/// ENEMY_LOOP_APPEARANCE: one EnemyAppearance a line. BOSS_TYPE: "TYPE [health [speed]]". FOG:
/// True or False (or a number, non-zero meaning True). BOX_POINTS: the box points to reach.
/// </summary>
[System.Serializable]
public class GameLevel {
	public PLANT_TYPE[] plants = new PLANT_TYPE[0];
	public BonusChanses bonusChanses = new BonusChanses();
	public ShelfPosition[] shelfPositions = new ShelfPosition[0];
	public ShelfStuff[] shelfStuffs = new ShelfStuff[0];
	public DescentParameter descentParameter = new DescentParameter();
	public KamikazeParameter kamikazeParameter = new KamikazeParameter();
	public GoodPilotParameter goodPilotParameter = new GoodPilotParameter();
	public int carrotKillCount;
	public EnemyAppearance[] enemyAppearances = new EnemyAppearance[0];
	public EnemyAppearance[] enemyLoopAppearances = new EnemyAppearance[0];
	public BOSS_TYPE bossType = BOSS_TYPE.NONE;
	/// <summary>
	/// 0 or less means CONST.BOSS_HEALTH for the boss type.
	/// </summary>
	public float bossHealth;
	/// <summary>
	/// 0 or less means the default Dyson speed.
	/// </summary>
	public float bossSpeed;
	public bool fog;
	public FrogParameter frogParameter = new FrogParameter();
	public float boxPoints;

	/// <summary>
	/// Replaces every field with what the text holds; sections the text lacks get their defaults.
	/// </summary>
	public void FromString(string text) {
		GameLevel clean = new GameLevel();
		bonusChanses = clean.bonusChanses;
		descentParameter = clean.descentParameter;
		kamikazeParameter = clean.kamikazeParameter;
		goodPilotParameter = clean.goodPilotParameter;
		frogParameter = clean.frogParameter;
		carrotKillCount = 0;
		bossType = BOSS_TYPE.NONE;
		bossHealth = 0;
		bossSpeed = 0;
		fog = false;
		boxPoints = 0;

		List<PLANT_TYPE> plantList = new List<PLANT_TYPE>();
		List<ShelfPosition> shelfPositionList = new List<ShelfPosition>();
		List<ShelfStuff> shelfStuffList = new List<ShelfStuff>();
		List<EnemyAppearance> appearanceList = new List<EnemyAppearance>();
		List<EnemyAppearance> loopAppearanceList = new List<EnemyAppearance>();

		FILE_MODE mode = FILE_MODE.DEFAULT;
		string[] lines = (text ?? string.Empty).Split('\n');
		for (int i = 0; i < lines.Length; i++) {
			string line = lines[i];
			int comment = line.IndexOf("//", StringComparison.Ordinal);
			if (comment >= 0) {
				line = line.Substring(0, comment);
			}
			// Runs of spaces and tabs become one space, so the parsers that split on ' ' get no
			// empty fields.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			line = string.Join(" ", words);

			FILE_MODE newMode;
			if (words.Length == 1 && IsSection(words[0], out newMode)) {
				mode = newMode;
				continue;
			}

			switch (mode) {
				case FILE_MODE.PLANTS:
					foreach (string word in words) {
						plantList.Add(word.EnumParse<PLANT_TYPE>());
					}
					break;
				case FILE_MODE.BONUS_CHANCES:
					bonusChanses = new BonusChanses(line);
					break;
				case FILE_MODE.SHELF_POSITIONS:
					shelfPositionList.Add(new ShelfPosition(line));
					break;
				case FILE_MODE.SHELF_STUFF:
					shelfStuffList.Add(new ShelfStuff(line));
					break;
				case FILE_MODE.DESCENT_PARAMETER:
					descentParameter = new DescentParameter(line);
					break;
				case FILE_MODE.KAMIKAZE_PARAMETER:
					kamikazeParameter = new KamikazeParameter(line);
					break;
				case FILE_MODE.GOOD_PILOT_PARAMETER:
					goodPilotParameter = new GoodPilotParameter(line);
					break;
				case FILE_MODE.CARROT_PARAMETER:
					carrotKillCount = int.Parse(words[0]);
					break;
				case FILE_MODE.ENEMY_APPEARANCE:
					appearanceList.Add(new EnemyAppearance(line));
					break;
				case FILE_MODE.ENEMY_LOOP_APPEARANCE:
					loopAppearanceList.Add(new EnemyAppearance(line));
					break;
				case FILE_MODE.BOSS_TYPE:
					bossType = words[0].EnumParse<BOSS_TYPE>();
					bossHealth = (words.Length <= 1 ? 0 : float.Parse(words[1], CultureInfo.InvariantCulture));
					bossSpeed = (words.Length <= 2 ? 0 : float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case FILE_MODE.FOG:
					float fogValue;
					fog = float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out fogValue) ? fogValue != 0 : bool.Parse(words[0]);
					break;
				case FILE_MODE.FROG:
					frogParameter = new FrogParameter(line);
					break;
				case FILE_MODE.BOX_POINTS:
					boxPoints = float.Parse(words[0], CultureInfo.InvariantCulture);
					break;
			}
		}

		plants = plantList.ToArray();
		shelfPositions = shelfPositionList.ToArray();
		shelfStuffs = shelfStuffList.ToArray();
		enemyAppearances = appearanceList.ToArray();
		enemyLoopAppearances = loopAppearanceList.ToArray();
	}

	/// <summary>
	/// A section name is a FILE_MODE name written exactly. DEFAULT and TOTAL are not sections, so
	/// a boss line reading "DEFAULT" stays data.
	/// </summary>
	private static bool IsSection(string word, out FILE_MODE mode) {
		mode = FILE_MODE.DEFAULT;
		if (!Enum.IsDefined(typeof(FILE_MODE), word)) {
			return false;
		}
		mode = (FILE_MODE)Enum.Parse(typeof(FILE_MODE), word);
		return mode != FILE_MODE.DEFAULT && mode != FILE_MODE.TOTAL;
	}
}
