using UnityEngine;

/// <summary>
/// The airship kinds sharing one prefab, told apart by _id (its ENEMY_TYPE's offset from
/// AERO_CUCUMBERS): 0 cucumbers, 1 tomatoes, 2 corn, 3 corn with bombs. models[_id] is the
/// cargo shown; the one with bombs drops a bomb (Enemies.flyAmmoPrefab) on a fertilizer pile as
/// it passes over column BOMB_COLUMN.
/// </summary>
public class AeroEnemy : AeroBase
{
	private const int WITH_BOMBS = 3;
	private const float BOMB_COLUMN = 4;

	public int _id;
	public GameObject[] models = new GameObject[0];

	private bool _bombDropped;

	public override void Appearance()
	{
		base.Appearance();
		for (int i = 0; i < models.Length; i++)
		{
			if (models[i] != null)
			{
				models[i].SetActive(i == _id);
			}
		}

		Debug.Log("AeroEnemy " + (ENEMY_TYPE) ((int) ENEMY_TYPE.AERO_CUCUMBERS + _id) + " floats in");
	}

	protected override void PhaseUpdate()
	{
		base.PhaseUpdate();
		if (_id == WITH_BOMBS && !_bombDropped && !_deathStarted && this && CacheTransform.position.x <= PathClass.XToCellCenterX(BOMB_COLUMN))
		{
			_bombDropped = true;
			DropBomb();
		}
	}

	private void DropBomb()
	{
		Transform parent = Enemies.GetTransform();
		Enemies enemies = parent != null ? parent.GetComponent<Enemies>() : null;
		int target = Fertilizer.CanAttack(0) && (Random.value > 0.5f || !Fertilizer.CanAttack(1)) ? 0 : 1;
		if (enemies == null || enemies.flyAmmoPrefab == null || !Fertilizer.CanAttack(target))
		{
			return;
		}

		FlyAmmo bomb = Instantiate(enemies.flyAmmoPrefab);
		bomb.transform.parent = parent;
		bomb.transform.position = CacheTransform.position;
		bomb.Fire(target);
		Debug.Log("AeroEnemy drops a bomb on pile " + target);
		PlaySound(ENEMY_SOUND.ATTACK);
	}
}
