/*
 * Runs enemies that walk cell by cell along a grid of nodes, jump between shelves, attack a target
 * at an end node, escape, or die by falling or burning. A shared static list keeps every live
 * enemy in draw order by priority and row, and writes a z depth from each list index. Each frame
 * PhaseUpdate either places the enemy by interpolating between _currentNode and _nextNode with the
 * current animation's progress, or, once _time passes that animation's length, calls NextPhase to
 * move the state machine on with the leftover time. Kamikaze adds an explosion when its attack
 * starts and a wick tied to its walking phases, and KamikazeParameter holds its tuning values and
 * reads and writes them as space-separated text.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


/// <summary>
/// Many checks compare _phase with &lt; and &gt;=, so they depend on the declaration order of
/// JUMP_ENEMY_PHASE. Each phase change calls PlayAnim with the leftover _time, so timing carries
/// over from one phase to the next.
/// </summary>
public class JumpEnemy : BaseEnemy {

	/// <summary>
	/// Draw order shared by all instances. Add keeps it ordered by priority and then by row, and
	/// Sort turns each position into a z depth.
	/// </summary>
	public static List<JumpEnemy> all = new();
	/// <summary>
	/// Outranks the row in Add: an item with lower priority always stays before this one, whatever
	/// the rows are.
	/// </summary>
	public int                    priority;



	/// <summary>
	/// Indexed by casting JUMP_ENEMY_ANIM values to int, so the order here must match that enum.
	/// Init walks exactly twenty entries.
	/// </summary>
	protected static readonly string[] _animName = {
		"land_loop",  "land_end",
		"mov",        "jump_start", "jump",  "jump_end",
		"mov2",       "jump_start2","jump2", "jump_end2",
		"spc_start",  "spc_end",
		"at", "at_loop", "at2", "at_loop2",
		"death", "death_loop",
	"death2", "death_loop2"};

	/// <summary>
	/// Mirrors every side-dependent x offset by -1. It also picks start nodes offset by 3 and
	/// shelfNodes[3], and makes the attack end in death plus boss damage.
	/// </summary>
	protected bool _back;

	/// <summary>
	/// Cell the enemy occupies. During landing it is a temporary Node that is not in Node.all.
	/// </summary>
	protected Node _currentNode;
	/// <summary>
	/// Destination of the current walk, jump, target change or landing step.
	/// </summary>
	protected Node _nextNode;
	/// <summary>
	/// Index into shelfNodes, Node.endNodes and the Fertilizer calls. Init picks it at random, and
	/// ChangeTarget changes it.
	/// </summary>
	protected int  _target;

	protected JUMP_ENEMY_PHASE _phase = JUMP_ENEMY_PHASE.NO;

	/// <summary>
	/// Shared by every instance. The value 255 means no front lane has been picked yet.
	/// </summary>
	private static int _prevStartPosition     = 255;
	private static int _prevBackStartPosition = 0;

	/// <summary>
	/// Counts down from 1 during a burn death. It drives the burn texture offset and the position
	/// of the flame effect.
	/// </summary>
	protected float      _burnTime;
	private   UnityEngine.Material _burnMat;
	private   ParticleSystem _burnFX;

	/// <summary>
	/// Original move clip speeds, cached by SaveDefaultValues before slowdown or freeze first
	/// changes them.
	/// </summary>
	private float[] _animSpeed;

	/// <summary>
	/// Freeze time requested while the enemy was not walking. StartMoveInCell applies it when
	/// walking resumes.
	/// </summary>
	private float      _mustSetFreezeEffectTime;
	/// <summary>
	/// Origin and constant velocity of the fall used by the DEATH_START and DEATH_LOOP positions.
	/// </summary>
	private Vector3 _startDeathPosition = Vector3.zero;
	private Vector3 _startDeathVelocity = Vector3.zero;

	public static void Add(JumpEnemy enemy)
	{
		Add(enemy, true);
	}

	public override int GetY()
	{
		return _currentNode.y;
	}

	/// <summary>
	/// With front set, scans backwards for the last item of lower priority, or of the same or lower
	/// priority on the same or a lower row, and inserts after it. Otherwise scans forwards for the
	/// first item that is the reverse and inserts before it. Example: priorities [0,0,1] on rows
	/// [2,5,3], new enemy priority 0 on row 4, front: index 2 fails, index 1 fails (5&gt;4), index
	/// 0 matches, so it is inserted at 1.
	/// </summary>
	public static void Add(JumpEnemy enemy, bool front)
	{
		if (front)
		{
			var i = all.Count - 1;
			for (; i >= 0; i--)
			{
				var item = all[i];
				if ((item.GetY() <= enemy.GetY() && (item.priority <= enemy.priority)) || item.priority < enemy.priority)
				{
					break;
				}
			}

			all.Insert(i + 1, enemy);
		}
		else
		{
			var i = 0;
			for (; i < all.Count; i++)
			{
				var item = all[i];
				if ((item.GetY() >= enemy.GetY() && (item.priority >= enemy.priority)) || item.priority > enemy.priority)
				{
					break;
				}
			}

			all.Insert(i, enemy);
		}

		// Indices after the insertion point have shifted, so every z is rewritten and not only the
		// new one.
		Sort();
	}

	public static void Remove(JumpEnemy enemy)
	{
		all.Remove(enemy);
	}

	/// <summary>
	/// Removing the enemy from the list keeps Sort from touching a destroyed transform. The burn
	/// effect is parented to this object's parent, so it outlives the enemy and is stopped here.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();

		Remove(this);

		if(_burnFX != null)
		{
			_burnFX.Stop();
		}
	}

	/// <summary>
	/// The z depth falls by 0.1 per list index: index 3 gets z = -0.3.
	/// </summary>
	private static void Sort()
	{
		for (var i = 0; i < all.Count; i++)
		{
			var item = all[i];
			var pos  = item.transform.position;
			pos.z                    = -0.1f * i;
			item.transform.position = pos;
		}
	}

	/// <summary>
	/// Called when the row changes, so the enemy is placed again by its new GetY.
	/// </summary>
	private void Resort(bool front)
	{
		Remove(this);
		Add(this, front);
	}

	protected override string[] animName
	{
		get { return _animName; }
	}

	/// <summary>
	/// Missing clips get length 0. Later checks treat that as "skip this phase", for example a
	/// missing ATTACK_LOOP or DEATH_LOOP clip.
	/// </summary>
	public override void Init()
	{
		base.Init();

		// Анимации
		animLength = new float[animName.Length];
		for (int i = 0; i < 20; i++)
		{
			if (XUtility.GetAnim(anim, animName[i]))
			{
				animLength[i] = XUtility.GetAnim(anim, animName[i]).length;

				// Both jump clips are forced to last 0.6 s by scaling their playback speed. A 1.2
				// s clip gets speed 2.
				if((JUMP_ENEMY_ANIM) i == JUMP_ENEMY_ANIM.JUMP || (JUMP_ENEMY_ANIM) i == JUMP_ENEMY_ANIM.JUMP_2)
				{
					animLength[i] = 0.6f;
					XUtility.GetAnim(anim, animName[i]).speed = XUtility.GetAnim(anim, animName[i]).length / animLength[i];
				}
			}
			else
			{
				animLength[i] = 0;
			}
		}

		_target = (int) (Random.value * 2);
	}

	/// <summary>
	/// Expects animLength to be filled already. It scales length and clip speed together, so with
	/// speedScale 2 a 1 s move becomes 0.5 s played at double speed.
	/// </summary>
	public void Start()
	{
		foreach (JUMP_ENEMY_ANIM moveAnim in new[]{JUMP_ENEMY_ANIM.MOVE, JUMP_ENEMY_ANIM.MOVE_2})
		{
			if (XUtility.GetAnim(this.anim, animName[(int) moveAnim]))
			{
				animLength[(int) moveAnim] /= speedScale;
				XUtility.GetAnim(this.anim, _animName[(int) moveAnim]).speed *= speedScale;
			}
		}
	}

	/// <summary>
	/// The front lane is drawn from the two lanes other than the previous one. After lane 0 it
	/// gives 1 or 2, after lane 1 it gives 0 or 2 (pos doubled), and after lane 2 it gives 0 or 1,
	/// so two front spawns in a row never share a lane.
	/// </summary>
	public override void Appearance()
	{
		int pos;
		if (!_back)
		{
			if (_prevStartPosition == 255)
			{
				_prevStartPosition = (int) (Random.value * 3);
			}

			pos = (int) (Random.value * 2);
			if (_prevStartPosition == 0)
			{
				pos++;
			}
			else if (_prevStartPosition == 1)
			{
				pos *= 2;
			}

			_prevStartPosition = pos;
		}
		else
		{
			// Back spawns alternate between lanes 0 and 1.
			_prevBackStartPosition = 1 - _prevBackStartPosition;
			pos                    = _prevBackStartPosition;
		}

		Appearance(false, pos);
	}

	/// <summary>
	/// Either starts walking from a start node (back lanes sit 3 entries further on) or drops in
	/// from above. The enemy is parked far to the right at x=20 until the next PhaseUpdate places
	/// it.
	/// </summary>
	public void Appearance(bool descent, int position)
	{
		if (!descent)
		{
			StartMoveInCell(Node.startNodes[position + (_back ? 3 : 0)]);
		}
		else
		{
			StartDescent(position);
		}

		_time                     = 0;
		CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		CacheTransform.position   = Vector3.right * 20;

		Add(this);
	}

	/// <summary>
	/// While burning, only the burn is updated and the early return skips all movement.
	/// </summary>
	protected override void PhaseUpdate()
	{
		// Пригорание
		if (_burnTime > 0)
		{
			_burnTime             -= Time.deltaTime;
			// Slides the burn texture offset from 0.666 down to 0 over the second of burning.
			_burnMat.mainTextureOffset = new Vector2(0, 0.666f * _burnTime);

			var box = GetCollider();
			// Blends the midpoints of the collider's bottom edge (at _burnTime 1) and top edge (at
			// 0), so the flame climbs the body as the burn runs. The z is set 0.05 in front of the
			// enemy.
			_burnFX.transform.position = 0.5f * (Vector3) ((1 - _burnTime) * (box.topLeft + box.topRight) + _burnTime * (box.bottomLeft + box.bottomRight)) + (transform.position.z - 0.05f) * Vector3.forward;

			if (_burnTime <= 0)
			{
				Destroy(gameObject);
			}

			return;
		}

		// ESCAPE never ends on time. It ends only when its position drops below row 9.
		if (_phase != JUMP_ENEMY_PHASE.ESCAPE && _time >= animLength[_currentAnim])
		{
			_time -= animLength[_currentAnim];

			NextPhase();
		}
		else
		{
			// k runs from 0 toward 1 over the current animation and drives every interpolation
			// below.
			var k = _time / animLength[_currentAnim];
			switch (_phase)
			{
				case JUMP_ENEMY_PHASE.LAND_START:
					// Grows the scale from 0 to full size over the first landing step.
					CacheTransform.localScale = Vector3.one * k * CONST.CHARACTER_SIZE_MULTIPLIER;
					CacheTransform.position   = (1 - k) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3((_back ? -1 : 1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z)) +
					                      k * (PathClass.NodeToCellBottom(_nextNode) + new Vector3((_back ? -1 : 1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z));
					break;
				case JUMP_ENEMY_PHASE.LAND_LOOP:
					CacheTransform.position = (1 - k) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3((_back ? -1 : 1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z)) +
					                      k * (PathClass.NodeToCellBottom(_nextNode) + new Vector3((_back ? -1 : 1) * 0.25f * CONST.CELL_SIZE.x, 0, transform.position.z));
					// A landing enemy that reaches row 10 without meeting a real node is
					// destroyed.
					if (CacheTransform.position.y <= PathClass.YToCellCenterY(10f))
					{
						Destroy(gameObject);
					}

					break;
				case JUMP_ENEMY_PHASE.MOVE_IN_CELL:
					// The x offset moves from +0.25 cell to -0.25 cell as k goes 0 to 1.
					// MOVE_TO_CELL starts at -0.25 of this cell and ends at +0.25 of the next, so
					// the two phases join without a jump.
					CacheTransform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(CONST.CELL_SIZE.x * (0.25f - 0.5f * k) * (_back ? -1 : 1), 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.MOVE_TO_CELL:
					CacheTransform.position = (1 - k) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3(-0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z)) +
					                      k * (PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z));
					break;
				case JUMP_ENEMY_PHASE.JUMP_START:
					CacheTransform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(-0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.JUMP:
					// The arc term 0.25*GRAVITY.y*k*(k-1) is zero at both ends. At k=0.5 it is
					// -0.0625*GRAVITY.y.
					CacheTransform.position = (1 - k) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3(-0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z)) +
					                      k * (PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z)) +
					                      Vector3.up * 0.25f * CONST.GRAVITY.y * k * (k - 1);
					break;
				case JUMP_ENEMY_PHASE.JUMP_END:
					CacheTransform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.CHANGE_START:
					// The target-change and attack-loop positions use an unmirrored +0.25 offset.
					CacheTransform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.CHANGE:
					CacheTransform.position = (1 - k) * (PathClass.NodeToCellBottom(_currentNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z)) +
					                      k * (PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z)) + Vector3.up * 0.25f * CONST.GRAVITY.y * k * (k - 1);
					break;
				case JUMP_ENEMY_PHASE.CHANGE_END:
					CacheTransform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.ATTACK_START:
					CacheTransform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x * (_back ? -1 : 1), 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.ATTACK_LOOP:
					CacheTransform.position = PathClass.NodeToCellBottom(_nextNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.ESCAPE_START:
					CacheTransform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3(0.25f * CONST.CELL_SIZE.x, 0, transform.position.z);
					break;
				case JUMP_ENEMY_PHASE.ESCAPE:
					// x moves right by 2 cells per second. y follows 8t(0.25-t): it is zero at t=0
					// and t=0.25, peaks at 0.125 cell at t=0.125, then falls without limit until
					// the row-9 check destroys the enemy.
					CacheTransform.position = PathClass.NodeToCellBottom(_currentNode) + new Vector3((0.25f + 2 * _time) * CONST.CELL_SIZE.x, 8 * _time * (0.25f - _time) * CONST.CELL_SIZE.y, transform.position.z);
					if (CacheTransform.position.y <= PathClass.YToCellCenterY(9f))
					{
						Destroy(gameObject);
					}

					break;
				case JUMP_ENEMY_PHASE.DEATH_START:
					// Falls from rest: displacement is 0.5*g*t².
					CacheTransform.position = _startDeathPosition + 0.5f * (Vector3) CONST.GRAVITY * _time * _time;
					break;
				case JUMP_ENEMY_PHASE.DEATH_LOOP:
					// Continues at the constant velocity reached at the end of DEATH_START.
					CacheTransform.position = _startDeathPosition + _startDeathVelocity * _time;
					if (CacheTransform.position.y <= PathClass.YToCellCenterY(9f))
					{
						Destroy(gameObject);
					}

					break;
			}
		}
	}

	private void NextPhase()
	{
		NextPhase(false);
	}

	protected virtual void NextPhase(bool blend)
	{
		switch (_phase)
		{
				case JUMP_ENEMY_PHASE.LAND_START:
					CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
					_phase                = JUMP_ENEMY_PHASE.LAND_LOOP;
					PlayAnim((int) JUMP_ENEMY_ANIM.LAND_LOOP, _time);

					// Landing goes down one row per loop through temporary nodes that have no
					// shelf list.
					_currentNode = _nextNode;
					_nextNode    = new Node(_currentNode.x, _currentNode.y + 1, _currentNode.shelf);

					break;
				case JUMP_ENEMY_PHASE.LAND_LOOP:
					_phase = JUMP_ENEMY_PHASE.LAND_LOOP;
					PlayAnim((int) JUMP_ENEMY_ANIM.LAND_LOOP, _time);

					_currentNode = _nextNode;
					// Swaps in the real node with the same x and y, which carries its shelf and
					// shelfNodes, and finishes the landing.
					foreach (var node in Node.all)
					{
						if (node.x == _currentNode.x && node.y == _currentNode.y)
						{
							_currentNode = node;
							_phase       = JUMP_ENEMY_PHASE.LAND_END;
							PlayAnim((int) JUMP_ENEMY_ANIM.LAND_END, _time);

							return;
						}
					}

					_nextNode = new Node(_currentNode.x, _currentNode.y + 1, _currentNode.shelf);

					break;
				case JUMP_ENEMY_PHASE.LAND_END:
					StartMoveInCell(_currentNode);

					break;
				case JUMP_ENEMY_PHASE.MOVE_IN_CELL:
					// Uses list 3 for back enemies and the target's list otherwise. An empty list
					// falls back to the other target's list. If no node is found, the enemy walks
					// to x-1 on the same row.
					var nodes = _currentNode.shelfNodes[_back ? 3 : _target];
					if (nodes.Count <= 0 && _target < 2)
					{
						nodes = _currentNode.shelfNodes[1 - _target];
					}

					if (nodes.Count > 0)
					{
						StartMoveToCell(nodes[(int) (Random.value * nodes.Count)]);
					}
					else
					{
						StartMoveToCell(new Node(_currentNode.x - 1, _currentNode.y, _currentNode.shelf));
					}

					break;
				case JUMP_ENEMY_PHASE.MOVE_TO_CELL:
					FinishMoveToCell();

					break;
				case JUMP_ENEMY_PHASE.JUMP_START:
					_phase = JUMP_ENEMY_PHASE.JUMP;
					PlayAnim((int) JUMP_ENEMY_ANIM.JUMP, _time);

					break;
				case JUMP_ENEMY_PHASE.JUMP:
					_phase = JUMP_ENEMY_PHASE.JUMP_END;
					PlayAnim((int) JUMP_ENEMY_ANIM.JUMP_END, _time);

					break;
				case JUMP_ENEMY_PHASE.JUMP_END:
					// On reaching one of the three end nodes, the enemy attacks it if Fertilizer
					// allows, else jumps to the other target, else escapes. Any other landing just
					// continues walking.
					if (CanAttack())
					{
						if (_back)
						{
							StartAttack();
							SetDefaultEffect();

							return;
						}
						else
						{
							for (var i = 0; i < 3; i++)
							{
								if (_nextNode == Node.endNodes[i])
								{
									_currentNode = _nextNode;
									if (Fertilizer.CanAttack(i))
									{
										_target = i;
										StartAttack();
									}
									else if (Fertilizer.CanAttack(1 - i))
									{
										ChangeTarget(1 - i);
									}
									else
									{
										StartEscape();
									}

									// The enemy is leaving the walking phases, so the move clips
									// get their saved speeds back.
									SetDefaultEffect();

									return;
								}
							}
						}
					}

					FinishMoveToCell();

					break;
				case JUMP_ENEMY_PHASE.SPECIAL_START:
					StartSpecialEnd();

					break;
				case JUMP_ENEMY_PHASE.SPECIAL_END:
					FinishMoveToCell();

					break;
				case JUMP_ENEMY_PHASE.CHANGE_START:
					_phase = JUMP_ENEMY_PHASE.CHANGE;
					PlayAnim((int) JUMP_ENEMY_ANIM.JUMP, _time);

					break;
				case JUMP_ENEMY_PHASE.CHANGE:
					_phase = JUMP_ENEMY_PHASE.CHANGE_END;
					PlayAnim((int) JUMP_ENEMY_ANIM.JUMP_END, _time);

					break;
				case JUMP_ENEMY_PHASE.CHANGE_END:
					_currentNode = _nextNode;
					if (Fertilizer.CanAttack(_target))
					{
						StartAttack();
					}
					else
					{
						StartEscape();
					}

					break;
				case JUMP_ENEMY_PHASE.ATTACK_START:
				case JUMP_ENEMY_PHASE.ATTACK_LOOP:
					// Each finished ATTACK_LOOP cycle deals one hit.
					if (_phase == JUMP_ENEMY_PHASE.ATTACK_LOOP)
					{
						Fertilizer.MakeDamage(_target);
						PlaySound(ENEMY_SOUND.ATTACK);
					}

					// A back enemy's attack ends in its own death and 5.1 damage to the boss.
					if (_back)
					{
						StartDeath(false);
						Enemies.ApplyDamageBoss(5.1f);
					}
					else
					{
						// Without a loop clip, the attack is a single hit followed by escape.
						if (animLength[(int) JUMP_ENEMY_ANIM.ATTACK_LOOP] <= 0)
						{
							Fertilizer.MakeDamage(_target);
							StartEscape();
						}
						else
						{
							if (_retireStarted)
							{
								StartEscape();
							}
							else
							{
								// Keeps looping while the target can be attacked. Otherwise it
								// switches to the other target or escapes.
								if (Fertilizer.CanAttack(_target))
								{
									_phase = JUMP_ENEMY_PHASE.ATTACK_LOOP;
									PlayAnim((int) JUMP_ENEMY_ANIM.ATTACK_LOOP, _time);
								}
								else
								{
									if (Fertilizer.CanAttack(1 - _target))
									{
										ChangeTarget(1 - _target);
									}
									else
									{
										StartEscape();
									}
								}
							}
						}
					}

					break;
				case JUMP_ENEMY_PHASE.ESCAPE_START:
					_phase = JUMP_ENEMY_PHASE.ESCAPE;
					PlayAnim((int) JUMP_ENEMY_ANIM.JUMP, _time);

					break;
				case JUMP_ENEMY_PHASE.ESCAPE:
					// ESCAPE ends in PhaseUpdate, not here.
					break;
				case JUMP_ENEMY_PHASE.DEATH_START:
					// Without a DEATH_LOOP clip the enemy is destroyed after the first fall.
					// Otherwise the loop starts from here at g times the DEATH_START length, the
					// speed the fall had reached.
					if (animLength[(int) JUMP_ENEMY_ANIM.DEATH_LOOP] <= 0)
					{
						Destroy(gameObject);
					}
					else
					{
						_phase = JUMP_ENEMY_PHASE.DEATH_LOOP;
						PlayAnim((int) JUMP_ENEMY_ANIM.DEATH_LOOP, _time);
						_startDeathPosition = CacheTransform.position;
						_startDeathVelocity = CONST.GRAVITY * animLength[(int) JUMP_ENEMY_ANIM.DEATH_START];
					}

					break;
				case JUMP_ENEMY_PHASE.DEATH_LOOP:
					PlayAnim((int) JUMP_ENEMY_ANIM.DEATH_LOOP, _time);
					// Each new loop cycle rebases the position. _time was reduced by one cycle, so
					// the motion continues without a jump.
					_startDeathPosition = CacheTransform.position;
					break;
		}
	}

	/// <summary>
	/// StartSpecial is not called while retiring, because || stops early. When a special move
	/// starts, the enemy stays put until SPECIAL_END calls this again.
	/// </summary>
	private void FinishMoveToCell()
	{
		if (_retireStarted || !StartSpecial())
		{
			// At x -1 the enemy has left the grid. Below that it is removed.
			if (_nextNode.x < -1)
			{
				Destroy(gameObject);

				return;
			}

			if (_nextNode.x < 0)
			{
				// Carrot and CarrotBox act when they first step to x -1. Carrot adds 400 points,
				// and CarrotBox calls Reach.
				if (GetType() == typeof(Carrot) || GetType() == typeof(CarrotBox))
				{
					if (GetType() == typeof(Carrot))
					{
						GameLogic.AddPoints(400, "REACH CARROT");
						Enemies.ReachCarrot();
					}
					else
					{
						((CarrotBox) this).Reach();
					}

					PlaySound(ENEMY_SOUND.ATTACK);
				}
			}

			// Worked out before StartMoveInCell, because that call overwrites _currentNode and
			// _phase. Only a jump that changed rows triggers a resort, and moving to a lower row
			// resorts toward the front.
			var add = _phase == JUMP_ENEMY_PHASE.JUMP_END && _currentNode.y != _nextNode.y;
			var front = _currentNode.y > _nextNode.y;
			StartMoveInCell(_nextNode);
			if (add)
			{
				Resort(front);
			}
		}
	}

	protected virtual bool CanAttack()
	{
		return !_retireStarted;
	}

	/// <summary>
	/// Landing starts in column position+4 at rows 0 and 1 with no shelf. Scale 0 hides the enemy
	/// until LAND_START grows it.
	/// </summary>
	protected void StartDescent(int position)
	{
		_currentNode              = new Node(position + 4, 0, null);
		_nextNode                 = new Node(position + 4, 1, null);
		CacheTransform.localScale = Vector3.zero;
		_phase                    = JUMP_ENEMY_PHASE.LAND_START;
		PlayAnim((int) JUMP_ENEMY_ANIM.LAND_LOOP, _time);
	}

	protected void StartMoveInCell(Node node)
	{
		_currentNode = node;

		// A retiring enemy escapes as soon as it enters a cell.
		if (_retireStarted)
		{
			StartEscape();
		}
		else
		{
			// Reaching column 11 makes a Pyrotechnist or Kamikaze fire, if GameLogic.ViewEnemy
			// returns true for its type.
			if (node.x == 11 && GameLogic.ViewEnemy(GetType()))
			{
				if (GetType() == typeof(Pyrotechnist))
				{
					(this as Pyrotechnist).MustFire();
				}

				if (GetType() == typeof(Kamikaze))
				{
					(this as Kamikaze).wick._MustFire();
				}
			}

			_phase = JUMP_ENEMY_PHASE.MOVE_IN_CELL;
			PlayAnim((int) JUMP_ENEMY_ANIM.MOVE, _time);
			// Applies the freeze time stored by Freeze while walking was paused, then resets it to
			// 0.
			if (_mustSetFreezeEffectTime >= 0)
			{
				Freeze(_mustSetFreezeEffectTime);
				_mustSetFreezeEffectTime = 0;
			}
		}
	}

	/// <summary>
	/// Nodes on the same shelf are reached by walking, and other shelves by a jump.
	/// </summary>
	protected virtual void StartMoveToCell(Node node)
	{
		_nextNode = node;
		if (_currentNode.shelf == _nextNode.shelf)
		{
			_phase = JUMP_ENEMY_PHASE.MOVE_TO_CELL;
			PlayAnim((int) JUMP_ENEMY_ANIM.MOVE, _time);
		}
		else
		{
			_phase = JUMP_ENEMY_PHASE.JUMP_START;
			PlayAnim((int) JUMP_ENEMY_ANIM.JUMP_START, _time);
		}
	}

	/// <summary>
	/// Returning true means a subclass began a special move, and FinishMoveToCell then does not
	/// advance the enemy.
	/// </summary>
	protected virtual bool StartSpecial()
	{
		return false;
	}

	protected virtual void StartSpecialEnd()
	{
		_phase = JUMP_ENEMY_PHASE.SPECIAL_END;
		PlayAnim((int) JUMP_ENEMY_ANIM.SPECIAL_END, _time);
	}

	/// <summary>
	/// Jumps from the end node just reached to the other target's end node. CHANGE_END then attacks
	/// or escapes.
	/// </summary>
	protected virtual void ChangeTarget(int target)
	{
		_target      = target;
		_currentNode = _nextNode;
		_nextNode    = Node.endNodes[_target];
		_phase       = JUMP_ENEMY_PHASE.CHANGE_START;
		PlayAnim((int) JUMP_ENEMY_ANIM.JUMP_START, _time);
	}

	protected override void StartAttack()
	{
		base.StartAttack();

		_phase = JUMP_ENEMY_PHASE.ATTACK_START;
		PlayAnim((int) JUMP_ENEMY_ANIM.ATTACK_START, _time);
	}

	/// <summary>
	/// Front enemies flip their x scale to face back the way they came. Back enemies are left as
	/// they are.
	/// </summary>
	protected virtual void StartEscape()
	{
		_phase = JUMP_ENEMY_PHASE.ESCAPE_START;
		if (!_back)
		{
			CacheTransform.localScale = new Vector3(-CacheTransform.localScale.x, CacheTransform.localScale.y, CacheTransform.localScale.z);
		}

		PlayAnim((int) JUMP_ENEMY_ANIM.JUMP_START, _time);
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);

		// Dying during the first landing step would otherwise keep a partial scale.
		if (_phase == JUMP_ENEMY_PHASE.LAND_START)
		{
			CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		}

		if (burn)
		{
			_burnTime = 1;
			// The move clip is held at its first frame with speed 0 while the body burns.
			PlayAnim((int) JUMP_ENEMY_ANIM.MOVE, 0);
			XUtility.GetAnim(anim, animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed   = 0;
			if (XUtility.GetAnim(anim, animName[(int) JUMP_ENEMY_ANIM.MOVE_2]))
			{
				XUtility.GetAnim(anim, animName[(int) JUMP_ENEMY_ANIM.MOVE_2]).speed = 0;
			}

			_burnMat              = new Material(Prefabs.burnShader);
			_burnMat.mainTexture      = Prefabs.burnTexture;
			// The burn shader gets the character's own texture as _BurnTex. The main texture shows
			// a third of the burn texture, starting from the top third.
			_burnMat.SetTexture("_BurnTex", smr.sharedMaterial.mainTexture);
			_burnMat.mainTextureScale = new Vector2(1f, 0.333f);
			_burnMat.mainTextureOffset         = new Vector2(0, 0.666f);

			// Every renderer of the enemy switches to this new material.
			smr.sharedMaterial = _burnMat;
			foreach (var item in smrAdd)
			{
				item.sharedMaterial = _burnMat;
			}
			_burnFX        = Instantiate(Prefabs.burnFX);
			_burnFX.transform.parent = transform.parent;
		}
		else
		{
			// With its row set to 20, Add(front) places the enemy after any entry whose row is 20
			// or less and whose priority is no higher.
			_currentNode = new Node(0, 20, null);
			Resort(true);
			_startDeathPosition = CacheTransform.position;
			_startDeathVelocity = Vector3.zero;
			_time               = 0;
			_phase              = JUMP_ENEMY_PHASE.DEATH_START;
			PlayAnim((int) JUMP_ENEMY_ANIM.DEATH_START, _time);
		}
	}

	public override bool CanCollide()
	{
		// No collisions once the enemy is escaping or dying, or once its next node is off the grid
		// (x < 0).
		return base.CanCollide() && _phase < JUMP_ENEMY_PHASE.ESCAPE_START && (_nextNode == null || _nextNode.x >= 0);
	}

	public bool IsDescent()
	{
		// Relies on the landing phases coming first in the enum.
		return _phase <= JUMP_ENEMY_PHASE.LAND_END;
	}

	public override bool Slowdown(float time)
	{
		// Slowdown is refused from CHANGE_START onward in enum order.
		return _phase < JUMP_ENEMY_PHASE.CHANGE_START && base.Slowdown(time);
	}

	public override void Poison(float time)
	{
		if (_phase < JUMP_ENEMY_PHASE.ESCAPE_START)
		{
			base.Poison(time);
		}
	}

	/// <summary>
	/// Refused from CHANGE_START on. While walking it applies at once. In any other phase the
	/// largest requested time is stored for StartMoveInCell, and the call still reports success.
	/// </summary>
	public override bool Freeze(float time)
	{
		if (_phase >= JUMP_ENEMY_PHASE.CHANGE_START)
		{
			return false;
		}

		if (_phase is JUMP_ENEMY_PHASE.MOVE_IN_CELL or JUMP_ENEMY_PHASE.MOVE_TO_CELL)
		{
			return base.Freeze(time);
		}

		_mustSetFreezeEffectTime = Mathf.Max(time, _mustSetFreezeEffectTime);
		return true;
	}

	/// <summary>
	/// Saves only the first time. A later slowdown or freeze then cannot store already-changed
	/// speeds as the defaults.
	/// </summary>
	private void SaveDefaultValues()
	{
		if (_animSpeed == null)
		{
			if (animLength[(int) JUMP_ENEMY_ANIM.MOVE_2] > 0)
			{
				_animSpeed = new[]
				{
					XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed,
					XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE_2]).speed
				};
			}
			else
			{
				_animSpeed = new[]
				{
					XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed,
				};
			}
		}
	}

	protected override void SetSlowdownEffect()
	{
		SaveDefaultValues();
		base.SetSlowdownEffect();

		// Halves the saved speeds rather than the current ones, so repeated slowdowns do not
		// stack.
		XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed = 0.5f * _animSpeed[0];
		if (animLength[(int) JUMP_ENEMY_ANIM.MOVE_2] > 0)
		{
			XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE_2]).speed = 0.5f * _animSpeed[1];
		}
	}

	protected override void SetFreezeEffect()
	{
		SaveDefaultValues();
		base.SetFreezeEffect();

		XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed = 0;
		if (animLength[(int) JUMP_ENEMY_ANIM.MOVE_2] > 0)
		{
			XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE_2]).speed = 0;
		}
	}

	protected override void SetDefaultEffect()
	{
		base.SetDefaultEffect();

		// Nothing to restore if no effect ever changed the speeds.
		if (_animSpeed != null)
		{
			XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed = _animSpeed[0];
			if (animLength[(int) JUMP_ENEMY_ANIM.MOVE_2] > 0)
			{
				XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE_2]).speed = _animSpeed[1];
			}
		}
	}

	protected override float GetCoef()
	{
		var coef = base.GetCoef();

		// Only walking phases are slowed (0.5) or stopped (0). Slowdown is checked first, so it
		// wins over freeze.
		if (_phase is JUMP_ENEMY_PHASE.MOVE_TO_CELL or JUMP_ENEMY_PHASE.MOVE_IN_CELL)
		{
			if (_slowdownTime > 0)
			{
				coef = 0.5f;
			}
			else if (_freezeTime > 0)
			{
				coef = 0;
			}
		}

		return coef;
	}

	public bool IsOnShelf(Shelf shelf)
	{
		// From walking through the jump start, and during special moves, the enemy counts as on
		// its current shelf. At the end of a jump it counts as on its destination shelf.
		if (_phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.JUMP_START ||
		    _phase >= JUMP_ENEMY_PHASE.SPECIAL_START && _phase <= JUMP_ENEMY_PHASE.SPECIAL_END)
		{
			return _currentNode.shelf == shelf;
		}

		if (_phase == JUMP_ENEMY_PHASE.JUMP_END)
		{
			return _nextNode.shelf == shelf;
		}

		return false;
	}

	public override bool PumpkinCollide(Node node)
	{
		if (_phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.JUMP_START ||
		    _phase >= JUMP_ENEMY_PHASE.SPECIAL_START && _phase <= JUMP_ENEMY_PHASE.SPECIAL_END ||
		    _phase is JUMP_ENEMY_PHASE.ATTACK_START or JUMP_ENEMY_PHASE.ATTACK_LOOP)
		{
			// Hits inside the 3×3 block around the node: node (5,2) matches x 4–6 and rows 1–3.
			return _currentNode.x <= node.x + 1 && _currentNode.x >= node.x - 1 && _currentNode.y <= node.y + 1 && _currentNode.y >= node.y - 1;
		}

		if (_phase == JUMP_ENEMY_PHASE.JUMP_END)
		{
			return _nextNode.x <= node.x + 1 && _nextNode.x >= node.x - 1 && _nextNode.y <= node.y + 1 && _nextNode.y >= node.y - 1;
		}

		return false;
	}

	public override bool CanEat()
	{
		// The enemy can no longer be eaten once its attack has begun.
		return base.CanEat() && _phase < JUMP_ENEMY_PHASE.ATTACK_START;
	}

	public override void StartEat()
	{
		base.StartEat();

		// Freezes whatever clip is playing. Other code must set the speed back.
		XUtility.GetAnim(anim, animName[_currentAnim]).speed = 0.0f;
	}
}

/// <summary>
/// At the end of ATTACK_START the enemy explodes and is destroyed, instead of looping its attack.
/// </summary>
public class Kamikaze : JumpEnemy
{
	public KamikazeWick wick;
	public AudioClip specSound;

	public override void Init()
	{
		base.Init();

		_health = 4.5f;
		_healthMax = _health;

		var moveSpeed = (GameLogic.kamikazeParameter.moveSpeed <= 0 ? 0.7f : GameLogic.kamikazeParameter.moveSpeed);
		// Move length is 0.5 s times a random factor in ±15%, divided by moveSpeed (0.7 when the
		// setting is not positive) and by the JUMP_SPEED_MUL entry at complexity+2. With factor 1,
		// speed 0.7 and multiplier 1 it lasts about 0.714 s.
		animLength[(int) JUMP_ENEMY_ANIM.MOVE] =  (0.5f * (1 + ((Random.value * 2) - 1) * 0.15f)) / moveSpeed / CONST.JUMP_SPEED_MUL[MelriRo_Progress.complexity + 2];
		// The clip speed is set so the whole clip plays over that chosen length.
		XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).speed = XUtility.GetAnim(anim, _animName[(int) JUMP_ENEMY_ANIM.MOVE]).length / animLength[(int) JUMP_ENEMY_ANIM.MOVE];
	}

	public override TorreNor.Box _GetCollider()
	{
		// During a jump the box is raised by half a cell radius and made 0.1 radius taller.
		if (_phase == JUMP_ENEMY_PHASE.JUMP)
		{
			return new TorreNor.Box(new Vector2((transform.position.x - 0.5f * CONST.CELL_RADIUS), (transform.position.y + 0.5f * CONST.CELL_RADIUS)),
				new Vector2((transform.position.x + 0.4f * CONST.CELL_RADIUS), (transform.position.y + 2.1f * CONST.CELL_RADIUS)));
		}

		return new TorreNor.Box(new Vector2((transform.position.x - 0.4f * CONST.CELL_RADIUS), transform.position.y),
			new Vector2((transform.position.x + 0.5f * CONST.CELL_RADIUS), (transform.position.y + 1.5f * CONST.CELL_RADIUS)));
	}

	protected override void NextPhase(bool blend)
	{
		if (_phase == JUMP_ENEMY_PHASE.ATTACK_START)
		{
			// Explodes at the wick's position with radius 2*CELL_RADIUS. Unity runs Destroy at the
			// end of the frame, so base.NextPhase still runs below.
			Boom.Show(wick.transform.position, 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
			Destroy(gameObject);
		}

		base.NextPhase(blend);

		// When a jump toward the end column starts, the wick is disabled for the length of the
		// jump.
		if (_phase == JUMP_ENEMY_PHASE.JUMP_START && _nextNode.x == PathClass.END_COLUMN)
		{
			wick.Disable(animLength[(int) JUMP_ENEMY_ANIM.JUMP]);
		}
	}

	public bool WickEnabled()
	{
		// Enabled from walking through the jump end, and never while burning.
		return _phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.JUMP_END && _burnTime <= 0;
	}

	public void FireWick()
	{
		PlaySound(specSound);
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);

		if (burn)
		{
			// Matches the one second that _burnTime counts down in the base class.
			wick.Disable(1);
		}
	}
}

/// <summary>
/// Tuning for Kamikaze: walk speed and a min/max wick time. Its text form is the three values
/// separated by spaces.
/// </summary>
[System.Serializable]
public  class KamikazeParameter
{
	public float moveSpeed;
	public float wickTimeMin;
	public float wickTimeMax;

	/// <summary>
	/// Defaults are 0.7 speed and wick times 5 and 20, the same fallbacks the string constructor
	/// uses.
	/// </summary>
	public KamikazeParameter() : this(0.7f, 5, 20)
	{
	}

	public KamikazeParameter(float moveSpeed, float wickTimeMin, float wickTimeMax)
	{
		this.moveSpeed   = moveSpeed;
		this.wickTimeMin = wickTimeMin;
		this.wickTimeMax = wickTimeMax;
	}

	public KamikazeParameter(string data)
	{
		// Split on a char array splits at each single '/', so anything after the first slash is
		// treated as a comment. Fields are separated by spaces, and missing fields fall back to
		// the default constructor's values. float.Parse uses the invariant culture (a '.' decimal
		// point) and throws on text it can't read.
		var fields = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray());
		moveSpeed   = (fields.Length <= 0 ? 0.7f : float.Parse(fields[0], CultureInfo.InvariantCulture));
		wickTimeMin = (fields.Length <= 1 ? 5 : float.Parse(fields[1], CultureInfo.InvariantCulture));
		wickTimeMax = (fields.Length <= 2 ? 20 : float.Parse(fields[2], CultureInfo.InvariantCulture));
	}

	public override string ToString()
	{
		// Writes with the invariant culture and single spaces, so the string constructor can read
		// the result back.
		string result = string.Empty;
		result += moveSpeed.ToString(CultureInfo.InvariantCulture)   + " ";
		result += wickTimeMin.ToString(CultureInfo.InvariantCulture) + " ";
		result += wickTimeMax.ToString(CultureInfo.InvariantCulture);
		return result;
	}
}
