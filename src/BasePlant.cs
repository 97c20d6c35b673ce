/*
 * Runs a shooting plant's attack cycle as a phase machine over the ten clips in _animName: idle,
 * aiming, attack, reload and victory. Each phase lasts its phaseLength. When that time expires,
 * NextPhase picks the next phase, fires ammo on the attack phases and, once the magazine is empty,
 * goes through the reload phases back to idle. Aim and Shot deliver input and act only in certain
 * phases; LateUpdate advances the clock, freezes clips during pause and drives the reload bar.
 * Shots spend points by plant type and ImpactAmmo refunds them once per wave, while gadgets raise
 * damage, ammo and reload speed for up to three levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BasePlant : MonoBehaviour
{
	public PLANT_PHASE phase
	{
		get
		{
			return this._phase;
		}
	}

	/// <summary>
	/// A clip that exists sets its phase length. The attack clips instead take attackLoopPeriod,
	/// with their speed rescaled to fit: a 0.5 s clip with a 0.25 s period plays at speed 2. The
	/// magazine is filled, and the first NextPhase starts the cycle.
	/// </summary>
	public virtual void Init()
	{
		for(int i = 0; i < 10; i++)
		{
			if(XUtility.ExsistAnim(this.anim, BasePlant._animName[i]))
			{
				if(i == (int)PLANT_PHASE.ATTACK_LOOP || i == (int)PLANT_PHASE.ATTACK)
				{
					this.param.phaseLength[i] = this.param.attackLoopPeriod;
					XUtility.GetAnim(this.anim, BasePlant._animName[i]).speed = XUtility.GetAnim(this.anim, BasePlant._animName[i]).length / (float)this.param.phaseLength[i];
				}
				else
				{
					this.param.phaseLength[i] = XUtility.GetAnim(this.anim, BasePlant._animName[i]).length;
				}
			}
		}
		this._ammoCount = this.param.ammoCount;
		this.AfterUpgrade();
		this.NextPhase();
	}

	/// <summary>
	/// With Upgrade.IsAddDamage, reload loops drop by 2 or 4 depending on the type, but never below
	/// 1; 3 loops on a Tomato become max(1, -1) = 1.
	/// </summary>
	public void Start()
	{
		if(Upgrade.IsAddDamage())
		{
			int reloadReduction = 0;
			if(base.GetType() == typeof(SunflowerAG))
			{
				reloadReduction = 2;
			}
			else if(base.GetType() == typeof(Tomato))
			{
				reloadReduction = 4;
			}
			else if(base.GetType() == typeof(Corn))
			{
				reloadReduction = 4;
			}
			else if(base.GetType() == typeof(Peas))
			{
				reloadReduction = 2;
			}
			else if(base.GetType() == typeof(Cucumber))
			{
				reloadReduction = 4;
			}
			else if(base.GetType() == typeof(Pumpkin))
			{
				reloadReduction = 4;
			}
			else if(base.GetType() == typeof(Pepper))
			{
				reloadReduction = 4;
			}
			this.param.reloadLoopCount = Mathf.Max(1, this.param.reloadLoopCount - reloadReduction);
		}
	}

	public virtual void AfterUpgrade()
	{
		this._upgradeValue = Upgrade.GetValue(this.upgradeEntity);
	}

	/// <summary>
	/// The point is taken relative to the plant's position before it is tested against _hitRect.
	/// </summary>
	public virtual bool HitTest(Vector2 position)
	{
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			return false;
		}
		Vector2 point = new Vector2(position.x - base.transform.position.x, position.y - base.transform.position.y);
		return this._hitRect.Contains(point);
	}

	/// <summary>
	/// From IDLE, aiming starts with a blended switch. A target is stored only if it lies at least
	/// 1.2 cell radii right of the head point and at least 2 radii from it. With R = 1, a point 1.5
	/// to the right and level with the head passes the first test but fails the second (2.25 &lt;
	/// 4), so the old target stays.
	/// </summary>
	public virtual void Aim(Vector2 position)
	{
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			return;
		}
		if(this._phase >= PLANT_PHASE.IDLE && this._phase <= PLANT_PHASE.AIM_LOOP)
		{
			if(this._phase == PLANT_PHASE.IDLE)
			{
				this._time = 0f;
				this.NextPhase(true);
			}
			Vector2 head = new Vector2(base.transform.position.x, base.transform.position.y + CONST.CELL_RADIUS);
			if(position.x - head.x >= CONST.CELL_RADIUS * 1.2f)
			{
				if((position - head).sqrMagnitude >= 4f * CONST.CELL_RADIUS * CONST.CELL_RADIUS)
				{
					this._aimPosition = position;
				}
			}
		}
	}

	/// <summary>
	/// In AIM_LOOP a shot starts the attack at once; during AIM_START it is queued in _mustShot.
	/// During reload a shot only shows the reload bubble, at most once per magazine because
	/// _canBuble resets only when the magazine refills.
	/// </summary>
	public virtual void Shot()
	{
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			return;
		}
		if(this._phase >= PLANT_PHASE.AIM_START && this._phase <= PLANT_PHASE.AIM_LOOP)
		{
			if(this._phase == PLANT_PHASE.AIM_LOOP)
			{
				this._time = 0f;
				this.NextPhase(true);
			}
			else
			{
				this._mustShot = true;
			}
		}
		if(this._phase >= PLANT_PHASE.RELOAD_START && this._phase < PLANT_PHASE.RELOAD_END)
		{
			if(this._canBuble)
			{
				this._buble = BubleText.Create(base.transform.position + new Vector3(0.3f, 0.6f), BUBLE_TYPE.RELOAD, 2.5f);
				this._canBuble = false;
			}
			GameLogic.IntroTutorial();
		}
	}

	public virtual void Shot(bool quake)
	{
		this.Shot();
	}

	/// <summary>
	/// Only a burst's first shot passes true; it opens a new wave and spends that type's cost.
	/// Types not listed spend nothing.
	/// </summary>
	public BaseAmmo MakeShot(bool spendPoints)
	{
		if(spendPoints)
		{
			this._wave++;
			if(base.GetType() == typeof(SunflowerAG))
			{
				GameLogic.AddPoints(-15, "SUNFLOWER SHOT");
			}
			else if(base.GetType() == typeof(Tomato))
			{
				GameLogic.AddPoints(-65, "TOMATO SHOT");
			}
			else if(base.GetType() == typeof(Corn))
			{
				GameLogic.AddPoints(-200, "CORN SHOT");
			}
			else if(base.GetType() == typeof(Peas))
			{
				GameLogic.AddPoints(-20, "PEAS SHOT");
			}
			else if(base.GetType() == typeof(Cucumber))
			{
				GameLogic.AddPoints(-65, "CUCUMBER SHOT");
			}
			else if(base.GetType() == typeof(Pepper))
			{
				GameLogic.AddPoints(-100, "PEPPER SHOT");
			}
		}
		return this.MakeShot();
	}

	/// <summary>
	/// The ammo is parented beside the plant, not under it. Gadget damage tables are read at level
	/// minus one, so levels 1 to 3 use entries 0 to 2.
	/// </summary>
	public virtual BaseAmmo MakeShot()
	{
		BaseAmmo baseAmmo = UnityEngine.Object.Instantiate<BaseAmmo>(this.ammo);
		baseAmmo.transform.position = this.mouth.position;
		baseAmmo.transform.parent = base.transform.parent;
		if(!(this is Peas))
		{
			MelriRo_Progress.ResetParam(ACHIEVEMENT.PEAS_AMMO);
		}
		if(this._gadgetLevel > 0)
		{
			if(base.GetType() == typeof(SunflowerAG))
			{
				baseAmmo._damage += CONST.SUNFLOWER_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Tomato))
			{
				baseAmmo._damage += CONST.TOMATO_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Corn))
			{
				baseAmmo._damage += CONST.CORN_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Peas))
			{
				baseAmmo._damage += CONST.PEAS_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Cucumber))
			{
				baseAmmo._damage += CONST.CUCUMBER_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Pumpkin))
			{
				baseAmmo._damage += CONST.PUMPKIN_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Pepper))
			{
				baseAmmo._damage += CONST.PEPPER_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
		}
		baseAmmo.wave = this._wave;
		baseAmmo.plant = this;
		return baseAmmo;
	}

	/// <summary>
	/// Refunds the same amount MakeShot spent, so a wave that hits costs nothing net. _waves makes
	/// later hits from the same wave pay nothing.
	/// </summary>
	public void ImpactAmmo(int wave)
	{
		if(this._waves.Contains(wave))
		{
			return;
		}
		this._waves.Add(wave);
		if(base.GetType() == typeof(SunflowerAG))
		{
			GameLogic.AddPoints(15, "SUNFLOWER HIT");
		}
		else if(base.GetType() == typeof(Tomato))
		{
			GameLogic.AddPoints(65, "TOMATO HIT");
		}
		else if(base.GetType() == typeof(Corn))
		{
			GameLogic.AddPoints(200, "CORN HIT");
		}
		else if(base.GetType() == typeof(Peas))
		{
			GameLogic.AddPoints(20, "PEAS HIT");
		}
		else if(base.GetType() == typeof(Cucumber))
		{
			GameLogic.AddPoints(65, "CUCUMBER HIT");
		}
		else if(base.GetType() == typeof(Pepper))
		{
			GameLogic.AddPoints(100, "PEPPER HIT");
		}
	}

	protected virtual void RotateHead()
	{
	}

	/// <summary>
	/// Upgrade parts 0 and 1 stay at zero scale until _upgradeValue reaches 1 and 2.
	/// </summary>
	public virtual void LateUpdate()
	{
		if(this.upgrade != null && this.upgrade.Length > 0)
		{
			if(this._upgradeValue < 1 && this.upgrade[0] != null)
			{
				this.upgrade[0].localScale = Vector3.zero;
			}
			if(this._upgradeValue < 2 && this.upgrade[1] != null)
			{
				this.upgrade[1].localScale = Vector3.zero;
			}
		}
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			return;
		}
		// On pause the clip time is saved once (-1 means nothing is saved) and the animation is
		// stopped. On resume the same clip replays from that time.
		if(GameLogic.isPause && !GameLogic.isStartingLevel)
		{
			if(this._currentAnimPos < 0f)
			{
				this._currentAnimPos = XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).time;
				this.anim.Stop();
			}
			return;
		}
		this.RotateHead();
		if(this._currentAnimPos >= 0f)
		{
			this.anim.Play(XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).name);
			XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).time = this._currentAnimPos;
			this._currentAnimPos = -1f;
		}
		this.UpdatePhase();
	}

	protected virtual void UpdatePhase()
	{
		this._time += Time.deltaTime;
		// Time past the phase end carries into the next phase instead of being dropped.
		if(this._time >= this.param.phaseLength[(int)this._phase])
		{
			this._time = this._time - (float)this.param.phaseLength[(int)this._phase];
			// Rewinding IDLE to NO before the increment keeps the plant idling until Aim is
			// called. Rewinding an AIM_LOOP with no queued shot to AIM_START makes the increment
			// replay aim_loop.
			if(this._phase == PLANT_PHASE.IDLE)
			{
				this._phase = PLANT_PHASE.NO;
			}
			if(this._phase == PLANT_PHASE.AIM_LOOP && !this._mustShot)
			{
				this._phase = PLANT_PHASE.AIM_START;
			}
			this.NextPhase();
		}
		this.UpdateReload();
	}

	protected void UpdateReload()
	{
		// reloadTime is the whole reload time: start, plus loopCount loops, plus end. The bar shows the
		// remaining fraction. For example, start 0.5, 2 loops of 1, end 0.5 gives 3 s. Halfway
		// through the start phase the bar is at 1 - 0.5·(0.5/3) ≈ 0.92.
		float reloadTime = (float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_START];
		reloadTime += (float)(this.param.reloadLoopCount * this.param.phaseLength[(int)PLANT_PHASE.RELOAD_LOOP]);
		reloadTime += (float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_END];
		float phaseLeft = (float)(this.param.phaseLength[(int)this._phase] - this._time) / (float)this.param.phaseLength[(int)this._phase];
		switch(this._phase)
		{
		case PLANT_PHASE.RELOAD_START:
			if(this.ammoInfo != null)
			{
				this.ammoInfo.Reload(1f - (1f - phaseLeft) * ((float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_START] / reloadTime));
			}
			break;
		// _reloadLoopCount counts the loops left, including the current one. The remainder is
		// therefore the end phase, the later loops and the unplayed part of this loop. With the 3
		// s example, halfway through the first of 2 loops gives (0.5 + 1 + 0.5) / 3 ≈ 0.67, and
		// halfway through the end phase gives 0.5·0.5 / 3 ≈ 0.08.
		case PLANT_PHASE.RELOAD_LOOP:
			if(this.ammoInfo != null)
			{
				this.ammoInfo.Reload(((float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_END] + (float)(this._reloadLoopCount - 1) * (float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_LOOP] + phaseLeft * (float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_LOOP]) / reloadTime);
			}
			break;
		case PLANT_PHASE.RELOAD_END:
			if(this.ammoInfo != null)
			{
				this.ammoInfo.Reload(phaseLeft * (float)this.param.phaseLength[(int)PLANT_PHASE.RELOAD_END] / reloadTime);
			}
			break;
		}
	}

	private void NextPhase()
	{
		this.NextPhase(false);
	}

	/// <summary>
	/// The switch handles leaving the current phase, and the increment below then moves to the next
	/// phase in _animName order. Setting _phase inside the switch chooses where that increment
	/// lands.
	/// </summary>
	protected virtual void NextPhase(bool blend)
	{
		switch(this._phase)
		{
		// Leaving ATTACK fires the first shot, spending points and a round. With no loops the
		// phase jumps to ATTACK_LOOP, so the increment skips to the attack end.
		case PLANT_PHASE.ATTACK:
			if(this.param.attackLoopCount > 0)
			{
				this._attackLoopCount = this.param.attackLoopCount;
			}
			else
			{
				this._phase = PLANT_PHASE.ATTACK_LOOP;
			}
			this._ammoCount--;
			if(this.ammoInfo)
			{
				this.ammoInfo.SetInfo(this._ammoCount, this.param.ammoCount);
			}
			this._mustShot = false;
			this.MakeShot(true);
			break;
		// Loop shots spend no points and open no wave, so a whole burst shares one wave. While
		// loops remain, setting ATTACK makes the increment replay ATTACK_LOOP.
		case PLANT_PHASE.ATTACK_LOOP:
			this._attackLoopCount--;
			if(this._attackLoopCount > 0)
			{
				this._phase = PLANT_PHASE.ATTACK;
			}
			this.MakeShot();
			break;
		// Reload loops repeat the same way, and Bonuses.isReload skips them or cuts them short.
		case PLANT_PHASE.RELOAD_START:
			if(this.param.reloadLoopCount > 0 && !Bonuses.isReload)
			{
				this._reloadLoopCount = this.param.reloadLoopCount;
			}
			else
			{
				this._phase = PLANT_PHASE.RELOAD_LOOP;
			}
			break;
		case PLANT_PHASE.RELOAD_LOOP:
			this._reloadLoopCount--;
			if(this._reloadLoopCount > 0 && !Bonuses.isReload)
			{
				this._phase = PLANT_PHASE.RELOAD_START;
			}
			else if(this._buble != null)
			{
				this._buble.Hide();
			}
			break;
		case PLANT_PHASE.RELOAD_END:
			if(this.ammoInfo)
			{
				this.ammoInfo.SetInfo(this.param.ammoCount, this.param.ammoCount);
			}
			break;
		}
		// VICTORY follows RELOAD_END, so passing the reload end wraps to IDLE with a full magazine
		// and re-arms the bubble.
		this._phase++;
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			this._phase = PLANT_PHASE.IDLE;
			this._ammoCount = this.param.ammoCount;
			this._canBuble = true;
		}
		// Reload starts after the attack end only when the magazine is empty; otherwise the plant
		// goes back to idle. Below location 5 a 15 s reload bubble also appears.
		if(this._phase == PLANT_PHASE.RELOAD_START)
		{
			if(this._ammoCount > 0)
			{
				this._phase = PLANT_PHASE.IDLE;
			}
			else
			{
				this.PlaySound(this.relSound);
				if(GameLogic.levelLocationNumber < 5)
				{
					this._buble = BubleText.Create(base.transform.position + new Vector3(0.3f, 0.6f), BUBLE_TYPE.RELOAD, 15f);
					this._canBuble = false;
				}
				if(this.ammoInfo)
				{
					this.ammoInfo.Reload(1f);
				}
			}
		}
		// A shot queued during AIM_START skips the aim loop and goes straight into the attack.
		if(this._phase == PLANT_PHASE.AIM_LOOP && this._mustShot)
		{
			this._mustShot = false;
			this.NextPhase();
			return;
		}
		// A phase whose length is zero or less is passed over at once by advancing again.
		if(this.param.phaseLength[(int)this._phase] <= 0.0)
		{
			this.NextPhase(blend);
		}
		else
		{
			if(blend)
			{
				// The crossfade lasts one eighth of the clip's play time (length / speed).
				this.anim.CrossFade(XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).name, XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).length / XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).speed * 0.125f);
			}
			else
			{
				this.anim.Play(XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).name);
			}
			// The clip starts at the carried-over time times its speed, so leftover time is not
			// lost.
			XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).time = this._time * XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).speed;
		}
	}

	/// <summary>
	/// Forces a reload at once, without blending, and leaves the ammo count unchanged; the magazine
	/// refills when the cycle wraps past RELOAD_END.
	/// </summary>
	public virtual void StartReload()
	{
		this._phase = PLANT_PHASE.RELOAD_START;
		this._time = 0f;
		this.anim.Play(XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).name);
		this.PlaySound(this.relSound);
	}

	public virtual void ShowAim()
	{
		if(this._phase != PLANT_PHASE.AIM_LOOP)
		{
			return;
		}
	}

	public virtual void SetInfo()
	{
		if(this.ammoInfo)
		{
			this.ammoInfo.SetInfo(this.param.ammoCount, this.param.ammoCount);
		}
	}

	/// <summary>
	/// The scale equals CELL_RADIUS, because CHARACTER_SIZE_MULTIPLIER is CELL_RADIUS / 0.8 and
	/// SIZE is 0.8; at 1280×720 that is about 0.871. OnDestroy removes the ShowAim subscription.
	/// </summary>
	public virtual void Awake()
	{
		base.transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * BasePlant.SIZE;
		CameraDebug.onPostRenderCallback += this.ShowAim;
		this.Init();
		if(this.ammoInfo)
		{
			this.ammoInfo.SetInfo(0, 0);
		}
	}

	/// <summary>
	/// Capped at level 3. The old glow is replaced by the prefab for the new level, and a Pumpkin's
	/// glow sits higher and larger. Each type adds ammo and removes reload loops from its tables,
	/// except Pumpkin, which gains no ammo.
	/// </summary>
	public void TakeGadget()
	{
		if(this._gadgetLevel >= 3)
		{
			return;
		}
		this._gadgetLevel++;
		UnityEngine.Object.Destroy(this.glow);
		this.glow = null;
		if(this.glow == null)
		{
			this.glow = UnityEngine.Object.Instantiate(this.gadgets[this._gadgetLevel - 1]);
			this.glow.transform.parent = base.transform;
			this.glow.transform.localPosition = new Vector3(0f, -0.2f, 0.2f);
			if(base.GetType() == typeof(Pumpkin))
			{
				this.glow.transform.localPosition = new Vector3(0f, 0.2f, 0.2f);
				this.glow.transform.localScale = Vector3.one * 1.25f;
			}
		}
		if(base.GetType() == typeof(SunflowerAG))
		{
			this.param.ammoCount += CONST.SUNFLOWER_SECRET_ADD_AMMO[this._gadgetLevel - 1];
			this.param.reloadLoopCount -= CONST.SUNFLOWER_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		else if(base.GetType() == typeof(Tomato))
		{
			this.param.ammoCount += CONST.TOMATO_SECRET_ADD_AMMO[this._gadgetLevel - 1];
			this.param.reloadLoopCount -= CONST.TOMATO_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		else if(base.GetType() == typeof(Corn))
		{
			this.param.ammoCount += CONST.CORN_SECRET_ADD_AMMO[this._gadgetLevel - 1];
			this.param.reloadLoopCount -= CONST.CORN_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		else if(base.GetType() == typeof(Peas))
		{
			this.param.ammoCount += CONST.PEAS_SECRET_ADD_AMMO[this._gadgetLevel - 1];
			this.param.reloadLoopCount -= CONST.PEAS_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		else if(base.GetType() == typeof(Cucumber))
		{
			this.param.ammoCount += CONST.CUCUMBER_SECRET_ADD_AMMO[this._gadgetLevel - 1];
			this.param.reloadLoopCount -= CONST.CUCUMBER_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		else if(base.GetType() == typeof(Pumpkin))
		{
			this.param.reloadLoopCount -= CONST.PUMPKIN_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		else if(base.GetType() == typeof(Pepper))
		{
			this.param.ammoCount += CONST.PEPPER_SECRET_ADD_AMMO[this._gadgetLevel - 1];
			this.param.reloadLoopCount -= CONST.PEPPER_SECRET_SAVING_CHARGE_COUNT[this._gadgetLevel - 1];
		}
		// Taking a gadget refills the magazine to the raised capacity.
		this._ammoCount = this.param.ammoCount;
		// A negative or zero reload loop count is forced to 1 after gadget reductions. Loop counts
		// above 128 are treated as out of range.
		if(this.param.reloadLoopCount > 128 || this.param.reloadLoopCount <= 0)
		{
			this.param.reloadLoopCount = 1;
		}
		this._reloadLoopCount = this.param.reloadLoopCount;
		// During reload the ammo display is left alone; RELOAD_END sets it to full.
		if(this._phase < PLANT_PHASE.RELOAD_START || this._phase > PLANT_PHASE.RELOAD_END)
		{
			if(this.ammoInfo)
			{
				this.ammoInfo.SetInfo(this._ammoCount, this.param.ammoCount);
			}
		}
	}

	public int GetGadgetLevel()
	{
		return this._gadgetLevel;
	}

	public virtual void OnDestroy()
	{
		CameraDebug.onPostRenderCallback -= this.ShowAim;
	}

	protected virtual void InitParameters()
	{
		this._hitRect = new Rect(-CONST.CELL_RADIUS * 1f, -CONST.CELL_RADIUS * 0.5f, CONST.CELL_RADIUS * 1.5f, CONST.CELL_RADIUS * 1.5f);
	}

	public virtual void ShowTraectory()
	{
	}

	/// <summary>
	/// HitTest, Aim, Shot and LateUpdate all return early in VICTORY, so the plant stays on this
	/// clip until _phase is set again.
	/// </summary>
	public virtual void Victory()
	{
		this._phase = PLANT_PHASE.VICTORY;
		this.anim.Play(XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).name);
		if(this._buble != null)
		{
			this._buble.Hide();
		}
		if(this.ammoInfo)
		{
			this.ammoInfo.SetInfo(0, 0);
		}
	}

	/// <summary>
	/// Created lazily on the first PlaySound, with linear falloff out to 20 units.
	/// </summary>
	private void AddAudio()
	{
		GameObject soundObject = new GameObject("Sound");
		soundObject.transform.parent = base.transform;
		soundObject.transform.localPosition = Vector3.zero;
		this._audio = soundObject.AddComponent<SoundHolder>();
		AudioSource audioSource = soundObject.AddComponent<AudioSource>();
		audioSource.maxDistance = 20f;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
	}

	protected void PlaySound(AudioClip clip)
	{
		if(this._audio == null)
		{
			this.AddAudio();
		}
		if(clip != null)
		{
			this._audio.GetComponent<AudioSource>().clip = clip;
			this._audio.GetComponent<AudioSource>().Play();
		}
	}

	public const float SIZE = 0.8f;

	public Transform[] upgrade;

	/// <summary>
	/// Init's first NextPhase moves the plant out of NO into the cycle.
	/// </summary>
	protected PLANT_PHASE _phase = PLANT_PHASE.NO;

	/// <summary>
	/// The initializer reads CONST.CELL_RADIUS when the component is created, so it depends on
	/// BaseMenu.Init having run first. With R = 1 it spans x from -1.5 to 0.75 and y from -0.75 to
	/// 1.25; InitParameters swaps in a smaller box.
	/// </summary>
	protected Rect _hitRect = new Rect(-CONST.CELL_RADIUS * 1.5f, -CONST.CELL_RADIUS * 0.75f, CONST.CELL_RADIUS * 2.25f, CONST.CELL_RADIUS * 2f);

	public PlantParameter param;

	public Animation anim;

	protected int _attackLoopCount;

	private int _reloadLoopCount;

	protected Vector2 _aimPosition = Vector2.zero;

	protected bool _mustShot;

	protected bool _canBuble = true;

	protected BubleText _buble;

	/// <summary>
	/// Waves that ImpactAmmo has already refunded.
	/// </summary>
	private List<int> _waves = new List<int>();

	/// <summary>
	/// Incremented once per burst by MakeShot(true) and stamped on every ammo of that burst.
	/// </summary>
	protected int _wave;

	protected float _time;

	protected int _upgradeValue;

	public UPGRADE_ENTITY upgradeEntity = UPGRADE_ENTITY.FERTILIZER;

	public AudioClip relSound;

	public GameObject glow;

	private int _gadgetLevel;

	public BaseAmmo ammo;

	public AmmoInfo ammoInfo;

	public Transform mouth;

	public Transform head_;

	protected float _chargeTime;

	protected float _maxChargeTime;

	protected int _ammoCount;

	protected int _maxAmmoCount;

	protected Material mat;

	public AudioClip deathSound;

	public AudioClip attackSound;

	protected SoundHolder _audio;

	/// <summary>
	/// Indexed by PLANT_PHASE, the same index used for param.phaseLength.
	/// </summary>
	protected static readonly string[] _animName = new string[]
	{
		"idle",
		"at_start",
		"aim_loop",
		"at",
		"at_loop",
		"at_end",
		"rel_start",
		"rel_loop",
		"rel_end",
		"victory"
	};

	private float _currentAnimPos = -1f;

	public GameObject[] gadgets;
}
