using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper frog: jumps onto a free cell of the shelves, sits there and catches with its tongue the
/// enemies that come within a cell of it (BaseEnemy.CanEat, PumpkinCollide), eats them (a kill)
/// and spits; after MAX_EAT meals or LIFE_TIME seconds it jumps away. Count is the number of frogs
/// in the field. Clips are indexed by FROG_PHASE.
/// </summary>
public class Frog : MonoBehaviour
{
	private const int MAX_EAT = 2;
	private const float LIFE_TIME = 20f;
	/// <summary>
	/// Length of a phase whose clip is missing.
	/// </summary>
	private const float DEFAULT_LENGTH = 0.5f;

	private static readonly string[] _animName = {
		"jump_start", "idle", "idle2", "idle3", "spc_start", "spc_loop", "spc_end",
		"chew_loop", "spit_start", "spit_end", "jump_end", "victory"};

	public Animation anim;
	/// <summary>
	/// Indexed by FROG_SOUND.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];

	private static int _count;

	private FROG_PHASE _phase = FROG_PHASE.NO;
	private float _time;
	private float _lifeTime;
	private int _eaten;
	private Node _node;
	private BaseEnemy _prey;

	public static int Count
	{
		get { return _count; }
	}

	public void Awake()
	{
		_count++;
		if (anim == null)
		{
			anim = GetComponentInChildren<Animation>();
		}
	}

	public void OnDestroy()
	{
		_count--;
		if (_node != null)
		{
			_node.isBusy = false;
			_node = null;
		}
	}

	/// <summary>
	/// Jumps onto a random free cell of columns 3 to 9; with none free it leaves at once.
	/// </summary>
	public void Appearance()
	{
		var free = new List<Node>();
		if (Node.all != null)
		{
			foreach (var node in Node.all)
			{
				if (node.shelf != null && !node.isBusy && node.x >= 3 && node.x <= 9)
				{
					free.Add(node);
				}
			}
		}

		if (free.Count == 0)
		{
			Destroy(gameObject);
			return;
		}

		_node = free[(int) (Random.value * free.Count) % free.Count];
		_node.isBusy = true;
		transform.position = PathClass.NodeToCellBottom(_node) + Vector3.back * 0.5f;
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		SetPhase(FROG_PHASE.JUMP_START);
		PlaySound(FROG_SOUND.JUMP);
		GameLogic.ViewEnemy(GetType());
		Debug.Log("Frog jumps onto " + _node);
	}

	public void Update()
	{
		if (GameLogic.isPause || _phase == FROG_PHASE.NO)
		{
			return;
		}

		_time += Time.deltaTime;
		_lifeTime += Time.deltaTime;

		if (_phase >= FROG_PHASE.IDLE_1 && _phase <= FROG_PHASE.IDLE_3 && _eaten < MAX_EAT)
		{
			BaseEnemy prey = FindPrey();
			if (prey != null)
			{
				_prey = prey;
				prey.StartEat();
				PlaySound(FROG_SOUND.ATTACK);
				SetPhase(FROG_PHASE.SPECIAL_START);
				return;
			}
		}

		if (_time < GetLength(_phase))
		{
			return;
		}

		switch (_phase)
		{
			case FROG_PHASE.JUMP_START:
			case FROG_PHASE.SPIT_END:
				SetPhase(FROG_PHASE.IDLE_1);
				break;
			case FROG_PHASE.IDLE_1:
			case FROG_PHASE.IDLE_2:
			case FROG_PHASE.IDLE_3:
				if (_eaten >= MAX_EAT || _lifeTime >= LIFE_TIME || GameLogic.isEnd)
				{
					SetPhase(FROG_PHASE.JUMP_END);
					PlaySound(FROG_SOUND.JUMP);
				}
				else
				{
					SetPhase(FROG_PHASE.IDLE_1 + (int) (Random.value * 3) % 3);
				}

				break;
			case FROG_PHASE.SPECIAL_START:
			case FROG_PHASE.SPECIAL_LOOP:
				SetPhase(_phase + 1);
				break;
			case FROG_PHASE.SPECIAL_END:
				Eat();
				SetPhase(FROG_PHASE.CHEW_LOOP);
				PlaySound(FROG_SOUND.CHEW);
				break;
			case FROG_PHASE.CHEW_LOOP:
				SetPhase(FROG_PHASE.SPIT_START);
				PlaySound(FROG_SOUND.SPLIT);
				break;
			case FROG_PHASE.SPIT_START:
				SetPhase(FROG_PHASE.SPIT_END);
				break;
			case FROG_PHASE.JUMP_END:
			case FROG_PHASE.VICTORY:
				_phase = FROG_PHASE.NO;
				Destroy(gameObject);
				break;
		}
	}

	/// <summary>
	/// The first enemy within a cell of the frog's cell that can be eaten.
	/// </summary>
	private BaseEnemy FindPrey()
	{
		foreach (var enemy in BaseEnemy.all)
		{
			if (enemy && enemy.CanEat() && enemy.PumpkinCollide(_node))
			{
				return enemy;
			}
		}

		return null;
	}

	/// <summary>
	/// The caught enemy is swallowed: it counts as killed.
	/// </summary>
	private void Eat()
	{
		if (_prey)
		{
			_eaten++;
			Debug.Log("Frog ate " + _prey.GetType().Name);
			GameLogic.DeathEnemy(_prey.GetType(), _prey.pointsMul);
			Destroy(_prey.gameObject);
		}

		_prey = null;
	}

	private void SetPhase(FROG_PHASE phase)
	{
		_phase = phase;
		_time = 0;
		var state = XUtility.GetAnim(anim, _animName[(int) phase]);
		if (state != null)
		{
			anim.Play(state.name);
		}
	}

	private float GetLength(FROG_PHASE phase)
	{
		var state = XUtility.GetAnim(anim, _animName[(int) phase]);
		return state != null && state.length > 0 ? state.length / Mathf.Max(0.01f, state.speed) : DEFAULT_LENGTH;
	}

	private void PlaySound(FROG_SOUND sound)
	{
		var source = GetComponent<AudioSource>();
		if (source != null && (int) sound < sounds.Length && sounds[(int) sound] != null)
		{
			source.clip = sounds[(int) sound];
			source.Play();
		}
	}
}
