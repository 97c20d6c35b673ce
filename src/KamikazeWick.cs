using UnityEngine;

/// <summary>
/// The kamikaze's lit wick: it burns while the kamikaze walks (Kamikaze.WickEnabled) for a time
/// drawn from the level's KamikazeParameter (wickTimeMin to wickTimeMax); when it has burnt down
/// the kamikaze blows up where it stands. Disable puts it out for a while (a jump, the burn death).
/// </summary>
public class KamikazeWick : MonoBehaviour
{
	public Kamikaze kamikaze;
	public ParticleSystem sparks;

	private float _burnTime = -1;
	private float _disableTime;
	private bool _fired;

	public void Awake()
	{
		if (kamikaze == null)
		{
			kamikaze = GetComponentInParent<Kamikaze>();
		}
	}

	public void Start()
	{
		KamikazeParameter parameter = GameLogic.kamikazeParameter ?? new KamikazeParameter();
		_burnTime = parameter.wickTimeMin + Random.value * (parameter.wickTimeMax - parameter.wickTimeMin);
	}

	/// <summary>
	/// A kamikaze gone before its wick caught fire ends the kamikaze hint of the level.
	/// </summary>
	public void OnDestroy()
	{
		if (!_fired)
		{
			GameLogic.KamikazeHint(true);
		}
	}

	/// <summary>
	/// The wick catches fire at once: the fizz is heard and it burns from now on. The first
	/// kamikaze coming on shows the kamikaze hint on the levels that teach it.
	/// </summary>
	public void _MustFire()
	{
		if (_fired)
		{
			return;
		}

		_fired = true;
		GameLogic.KamikazeHint();
		_disableTime = 0;
		kamikaze.FireWick();
		if (sparks != null)
		{
			sparks.Play();
		}
	}

	/// <summary>
	/// Puts the wick out for time seconds; it does not burn down meanwhile.
	/// </summary>
	public void Disable(float time)
	{
		_disableTime = Mathf.Max(_disableTime, time);
		if (sparks != null)
		{
			sparks.Stop();
		}
	}

	public void Update()
	{
		if (GameLogic.isPause || kamikaze == null || kamikaze.health <= 0)
		{
			return;
		}

		if (_disableTime > 0)
		{
			_disableTime -= Time.deltaTime;
			if (_disableTime <= 0 && sparks != null)
			{
				sparks.Play();
			}

			return;
		}

		if (!kamikaze.WickEnabled())
		{
			return;
		}

		if (!_fired)
		{
			_MustFire();
		}

		_burnTime -= Time.deltaTime;
		if (_burnTime <= 0)
		{
			Debug.Log("Kamikaze wick burnt down");
			// Out of the list first so the blast does not hit the kamikaze itself.
			BaseEnemy.all.Remove(kamikaze);
			Boom.Show(transform.position, 2f * CONST.CELL_RADIUS, 4.1f, false, 0, true);
			Destroy(kamikaze.gameObject);
		}
	}
}
