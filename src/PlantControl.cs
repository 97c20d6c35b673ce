using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's plants and the touches that work them. StartLevel puts a plant of each kind the
/// level names on its place (FINAL_SHELF_POSITION order). A press goes first to the other input
/// elements by priority; a press no one else takes on a plant (HitTest) picks that plant, the
/// held mouse aims it (Aim) and the release shoots (Shot). Also the level's powerups on the
/// plants: gadgets, quake, earthquake and annihilation.
/// </summary>
public class PlantControl : InputElementBase
{
	/// <summary>
	/// The rock the earthquake drops on every walker, and its downward speed (the rock's size
	/// comes from it; 8 is its model's size).
	/// </summary>
	public RockAmmo rockPrefab;
	private const float ROCK_SPEED = 8f;

	/// <summary>
	/// One prefab per PLANT_TYPE value (NONE and ERROR empty).
	/// </summary>
	public BasePlant[] plantPrefabs = new BasePlant[(int)PLANT_TYPE.TOTAL];

	/// <summary>
	/// The plants stand in PLANT_COLUMN, just left of the piles, on the row of their
	/// FINAL_SHELF_POSITION: the top row's end and the rows of the two fertilizer piles. So the
	/// walkers at a pile are within a cell of the plant of its row (the pumpkin's stomp).
	/// </summary>
	public const int PLANT_COLUMN = 1;
	public static readonly int[] PLANT_ROWS = { PathClass.END_ROWS[2], PathClass.END_ROWS[0], PathClass.END_ROWS[1] };

	private readonly List<BasePlant> _plants = new List<BasePlant>();
	private BasePlant[] _byPosition = new BasePlant[(int)FINAL_SHELF_POSITION.TOTAL];
	private InputElementBase _pressed;
	private BasePlant _aimPlant;

	public override PRIORITY priority
	{
		get { return PRIORITY.PLANT; }
	}

	public List<BasePlant> plants
	{
		get { return _plants; }
	}

	/// <summary>
	/// The plant on this FINAL_SHELF_POSITION, or null.
	/// </summary>
	public BasePlant GetPlant(int position)
	{
		return position >= 0 && position < _byPosition.Length ? _byPosition[position] : null;
	}

	public void StartLevel(PLANT_TYPE[] types)
	{
		foreach (BasePlant plant in _plants)
		{
			if (plant != null)
			{
				Destroy(plant.gameObject);
			}
		}
		_plants.Clear();
		_byPosition = new BasePlant[(int)FINAL_SHELF_POSITION.TOTAL];
		_pressed = null;
		_aimPlant = null;

		for (int i = 0; i < types.Length && i < PLANT_ROWS.Length; i++)
		{
			int type = (int)types[i];
			if (type < 0 || type >= plantPrefabs.Length || plantPrefabs[type] == null)
			{
				continue;
			}
			BasePlant plant = Instantiate(plantPrefabs[type]);
			plant.transform.parent = transform;
			plant.transform.position = new Vector3(PathClass.XToCellCenterX(PLANT_COLUMN), PathClass.YToCellBottomY(PLANT_ROWS[i]), 0.5f);
			plant.gameObject.SetActive(true);
			_plants.Add(plant);
			_byPosition[i] = plant;
		}
		Debug.Log("Plants: " + string.Join(", ", System.Array.ConvertAll(types, t => t.ToString())));
	}

	/// <summary>
	/// The press is taken when it lands on a plant that can aim; that plant starts aiming.
	/// </summary>
	public override InputElementBase Press(Vector2 position)
	{
		if (GameLogic.isPause || GameLogic.isEnd)
		{
			return null;
		}
		for (int i = _plants.Count - 1; i >= 0; i--)
		{
			BasePlant plant = _plants[i];
			if (plant != null && plant.HitTest(position))
			{
				_aimPlant = plant;
				return this;
			}
		}
		return null;
	}

	public void Update()
	{
		// The mouse is in screen pixels; the field works in world units.
		Vector3 mouse = Camera.main != null ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
		Vector2 position = new Vector2(mouse.x, mouse.y);
		if (Input.GetMouseButtonDown(0))
		{
			_aimPlant = null;
			_pressed = Dispatch(position);
		}
		if (_pressed == this && _aimPlant != null)
		{
			if (GameLogic.isPause || GameLogic.isEnd)
			{
				_pressed = null;
				_aimPlant = null;
			}
			else if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0))
			{
				_aimPlant.Aim(position);
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (_pressed == this && _aimPlant != null)
			{
				_aimPlant.Aim(position);
				_aimPlant.Shot();
			}
			_pressed = null;
			_aimPlant = null;
		}
	}

	public void AfterUpgrade()
	{
		foreach (BasePlant plant in _plants)
		{
			if (plant != null)
			{
				plant.AfterUpgrade();
			}
		}
	}

	/// <summary>
	/// Play starts: every plant's ammo bar shows its full clip.
	/// </summary>
	public void SetInfo()
	{
		foreach (BasePlant plant in _plants)
		{
			plant.SetInfo();
		}
	}

	/// <summary>
	/// The plants celebrate; each live bag was worth fertilizerCoins.
	/// </summary>
	public void Victory(int fertilizerCoins)
	{
		_pressed = null;
		_aimPlant = null;
		foreach (BasePlant plant in _plants)
		{
			if (plant != null)
			{
				plant.Victory();
			}
		}
		Debug.Log("Victory: " + Fertilizer.GetCount() + " bags × " + fertilizerCoins + " coins");
	}

	/// <summary>
	/// A lost level: no plant keeps its aim.
	/// </summary>
	public void Lose()
	{
		_pressed = null;
		_aimPlant = null;
	}

	/// <summary>
	/// A gadget for the plant on FINAL_SHELF_POSITION index.
	/// </summary>
	public void TakeGadget(int index)
	{
		BasePlant plant = GetPlant(index);
		if (plant != null)
		{
			plant.TakeGadget();
			Debug.Log("Gadget " + plant.GetGadgetLevel() + " for " + plant.name);
		}
	}

	/// <summary>
	/// A shake of the shelves: every plant that aims lets go of its shot.
	/// </summary>
	public void Quake()
	{
		foreach (BasePlant plant in _plants)
		{
			if (plant != null)
			{
				plant.Shot(true);
			}
		}
	}

	/// <summary>
	/// The earthquake bonus used: the field shakes, the plants' shots go off and a rock falls from
	/// above the field onto every walker (its hit, splash and slowdown). The earthquake is spent.
	/// </summary>
	public void Earthquake()
	{
		if (!Bonuses.canShake || GameLogic.isPause || GameLogic.isEnd)
		{
			return;
		}
		Bonuses.canShake = false;
		GameLogic.SetEnableEarthQuake(false);
		CameraDebug.Shake();
		Quake();
		foreach (JumpEnemy enemy in JumpEnemy.all)
		{
			if (enemy != null && enemy.CanCollide())
			{
				RockAmmo rock = Instantiate(rockPrefab);
				rock.transform.position = new Vector3(enemy.transform.position.x, PathClass.YToCellCenterY(-1), enemy.transform.position.z);
				rock.transform.parent = transform;
				rock.Throw(new Vector2(0, -ROCK_SPEED));
			}
		}
		Debug.Log("Earthquake");
	}

	/// <summary>
	/// True when an annihilation would hit something: the level is being played and some enemy
	/// other than the boss can be hit.
	/// </summary>
	public bool CanAnnihilation()
	{
		if (GameLogic.isPause || GameLogic.isEnd)
		{
			return false;
		}
		foreach (BaseEnemy enemy in BaseEnemy.all)
		{
			if (IsAnnihilationTarget(enemy))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Total annihilation: every enemy that can be hit, the boss excepted, burns with a killing
	/// blow (Enemies.DEATH_DAMAGE; carrots ignore it themselves).
	/// </summary>
	public void Annihilation()
	{
		if (!CanAnnihilation())
		{
			return;
		}
		CameraDebug.Shake();
		foreach (BaseEnemy enemy in new List<BaseEnemy>(BaseEnemy.all))
		{
			if (IsAnnihilationTarget(enemy))
			{
				enemy.ApplyDamage(Enemies.DEATH_DAMAGE, true);
			}
		}
		Debug.Log("Annihilation");
	}

	private static bool IsAnnihilationTarget(BaseEnemy enemy)
	{
		return enemy != null && !(enemy is DefaultBoss) && enemy.CanCollide();
	}
}
