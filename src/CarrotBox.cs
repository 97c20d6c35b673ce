/*
 * Jump enemy carrying a box of type boxType (from the bomber that dropped it) whose contents are
 * granted through Reach. gadgetLevels and takenBox are static and shared by all boxes until Reset;
 * all lists every live instance. When StartAttack turns the box around, SelectTargeet picks which
 * gadget to upgrade, the box texture is swapped and a glow lights for the chosen level. From then
 * on _back is false, and PlayAnim maps clips 2–5 to 6–9.
 */
using System.Collections.Generic;
using TorreNor;
using UnityEngine;

public class CarrotBox : JumpEnemy
{
	public GameObject[] glows;
	public MeshFilter box;
	public CARROT_BOX_TYPE boxType = CARROT_BOX_TYPE.NO;
	public static List<CARROT_BOX_TYPE> takenBox = new List<CARROT_BOX_TYPE> ();
	public static int[] gadgetLevels = new int[3];
	public static List<CarrotBox> all = new List<CarrotBox> ();

	/// <summary>
	/// Tracks the highest gadget level and how many gadgets share it, then
	/// aims _target at one below that level.
	/// </summary>
	private int SelectTargeet() 
	{

		int maxLevel = 0;
		int maxCount = 0;
		for (int i = 0; i < 3; i++) {
			if (gadgetLevels [i] > maxLevel) {
				maxLevel = gadgetLevels [i];
				maxCount = 1;
			} else if (gadgetLevels [i] == maxLevel) {
				maxCount++;
			}
		}

		// All three equal, e.g. {0, 0, 0}: the target is random and 1 is returned; at {3, 3, 3}
		// the box turns into coins and 0 is returned. One leader, e.g. {2, 1, 0}: the first lower
		// gadget from a random end is chosen (1 or 2). Two leaders, e.g. {2, 2, 0}: the first
		// lower gadget from the left (2).
		switch (maxCount) {
		case 0:
		case 3:
			if (maxLevel >= 3) {
				boxType = CARROT_BOX_TYPE.COINS;
				maxLevel = 0;
			}
			else maxLevel++;
			_target = (int)(Random.value * 3);
			break;
		case 1:
			if (Random.value > 0.5f) {
				for (int i = 0; i < 3; i++) {
					if (gadgetLevels [i] < maxLevel) {
						_target = i;
						break;
					}
				}
			} else {
				for (int i = 2; i >= 0; i--) {
					if (gadgetLevels [i] < maxLevel) {
						_target = i;
						break;
					}
				}
			}
			break;
		case 2:
			for (int i = 0; i < 3; i++) {
				if (gadgetLevels [i] < maxLevel) {
					_target = i;
					break;
				}
			}
			break;
		}
		return maxLevel;
	}

	public override void Init()
	{
		base.Init();
		_health = 10.5f;
		_healthMax = _health;
		// Clip 2 is fixed at 0.667 s, and its speed is set so the whole clip fits; a 1.333 s clip
		// plays at 2×.
		animLength[2] = 0.6666667f;
		XUtility.GetAnim(anim, _animName[2]).speed = XUtility.GetAnim(anim, _animName[2]).length / animLength[2];
		animLength[6] = 0.6666667f;
		// Clip 6 plays in the same 0.667 s as clip 2.
		XUtility.GetAnim(anim, _animName[6]).speed = XUtility.GetAnim(anim, _animName[6]).length / animLength[6];
		_back = true;
		foreach (GameObject glow in glows)
			glow.SetActive (false);
		_target = (int)(Random.value * 3);
	}

	public override Box _GetCollider()
	{
		return new Box(new Vector2(transform.position.x - 0.4f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.2f * CONST.CELL_RADIUS, transform.position.y + 1.2f * CONST.CELL_RADIUS));
	}

	protected override bool CanAttack ()
	{
		return _nextNode == Node.endNodes [3];
	}

	protected override void ChangeState()
	{
		if(smr == null) return;
		Mesh mesh = Object.Instantiate(smr.sharedMesh);
		Vector2[] uv = mesh.uv;
		for(int j = 0; j < uv.Length; j++)
		{
			// Vertices 0–7 move a quarter of the texture to the right, and all later ones take the
			// same offset Carrot uses.
			if (j > 7) {
				uv[j] = uv[j] + new Vector2(0.497f, -0.069f);
			}
			else {
				uv [j] = uv [j] + Vector2.right * 0.25f;
			}
		}
		mesh.uv = uv;
		smr.sharedMesh = mesh;
	}

	public override  bool CanEat()
	{
		return false;
	}

	public override  bool PumpkinCollide(Node node)
	{
		return false;
	}

	protected override void StartAttack()
	{
		int gadgetLevel = SelectTargeet();

		// _back is cleared before NextPhase so the following PlayAnim calls already use the
		// remapped forward clips.
		_back = false;
		_phase = JUMP_ENEMY_PHASE.MOVE_IN_CELL;
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
		_currentNode = _nextNode;

		NextPhase (false);
		// MeshFilter.mesh gives this filter its own mesh instance, so shifting the first four UVs
		// by (1, 1) changes only this box.
		Mesh mesh = box.mesh;
		Vector2[] uv = mesh.uv;
		Debug.Log (boxType);
		if (boxType != CARROT_BOX_TYPE.COINS) {
			for (int j = 0; j < 4; j++) {
				uv [j] = uv [j] + new Vector2 (1, 1);
			}
			// The glow index is the returned level minus 1, e.g. all gadgets at 0 returns 1 and
			// lights glows[0]; coin boxes skip the glow.
			glows [gadgetLevel - 1].SetActive(true);
		}
		mesh.uv = uv;
		box.mesh = mesh;
	}

	private int _target;

	protected override float PlayAnim(int anim, float time, bool blend)
	{
		// Example: with _back false, clip 3 becomes 7, while clips 0, 1 and those above 5 stay as
		// they are.
		if (!_back && anim >= 2 && anim <= 5) {
			anim += 4;
		}
		return base.PlayAnim (anim, time, blend);
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath (false);

		// The effect plays only for a box that has already turned around; every glow is switched
		// off either way.
		if (!_back) {
			GameObject effect = Instantiate (Prefabs.fertelizerEffect [3]);
			Vector3 effectPoint = box.transform.position;
			effectPoint.z = -7;
			effect.transform.position = effectPoint;
		}
		foreach (GameObject glow in glows)
			glow.SetActive (false);
	}

	public override void Awake ()
	{
		base.Awake ();
		all.Add (this);
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		all.Remove (this);
	}

	public static void Reset()
	{
		takenBox.Clear ();
		gadgetLevels = new int[3];
	}

	static CARROT_BOX_TYPE GetType() {
		return CARROT_BOX_TYPE.GADGET;
	}

	public void Reach()
	{
		takenBox.Add (boxType);
		switch(boxType)
		{
		case CARROT_BOX_TYPE.BOMB : 
			break;
		case CARROT_BOX_TYPE.COINS :
			GameLogic.TakeBonus(BONUS_TYPE.COIN_SILVER);
			break;
		case CARROT_BOX_TYPE.GADGET :
			// A gadget level stops at 3. Target 2 maps to gadget 0, and targets 0 and 1 map to 1
			// and 2.
			if(++gadgetLevels[_target] > 3) gadgetLevels[_target] = 3;
			GameLogic.TakeGadget(_target == 2? 0 : _target + 1);
			break;

		}
        // Any box type, bombs included, adds 400 points.
        GameLogic.AddPoints(400, "REACH CARROT");
    }
	public override void StartRetire ()
	{
		_retireStarted = false;
	}
}
