using UnityEngine;

/// <summary>
/// The level scene's prefab lists, wired in the inspector and handed to the static fields on
/// Awake so any script can reach them: enemyPrefabs indexed by ENEMY_TYPE (INFANTRY to
/// AERO_CUCUMBERS), bossPrefabs (1 captain, 2 plant bosses, 3 Zombopoleon, 4 king, 5 Dracula,
/// 0 and ENEMY_TYPE.BOSS's Dyson in enemyPrefabs), goodPilotBase (0 helper pilot, 1 helper
/// baron), the burn look, the fertilizer effects, the shelf board and the shelf decorations.
/// </summary>
public class Prefabs : MonoBehaviour
{
	public BaseEnemy[] _enemyPrefabs = new BaseEnemy[(int)ENEMY_TYPE.AERO_CUCUMBERS + 1];
	public BaseEnemy[] _bossPrefabs = new BaseEnemy[6];
	public GoodPilotBase[] _goodPilotBase = new GoodPilotBase[2];
	public Shader _burnShader;
	public Texture _burnTexture;
	public ParticleSystem _burnFX;
	public GameObject[] _fertelizerEffect = new GameObject[4];
	public GameObject _shelf;
	public GameObject[] _shelfStuff = new GameObject[0];

	public static BaseEnemy[] enemyPrefabs;
	public static BaseEnemy[] bossPrefabs;
	public static GoodPilotBase[] goodPilotBase;
	public static Shader burnShader;
	public static Texture burnTexture;
	public static ParticleSystem burnFX;
	public static GameObject[] fertelizerEffect;
	public static GameObject shelf;
	public static GameObject[] shelfStuff;

	public void Awake()
	{
		enemyPrefabs = _enemyPrefabs;
		bossPrefabs = _bossPrefabs;
		goodPilotBase = _goodPilotBase;
		burnShader = _burnShader;
		burnTexture = _burnTexture;
		burnFX = _burnFX;
		fertelizerEffect = _fertelizerEffect;
		shelf = _shelf;
		shelfStuff = _shelfStuff;
	}
}
