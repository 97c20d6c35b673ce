using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x020001D8 RID: 472
public class BasePlant : MonoBehaviour
{
	// Token: 0x06000CBC RID: 3260 RVA: 0x000C05D9 File Offset: 0x000BE9D9
	public BasePlant()
	{
	}

	// Token: 0x170002A9 RID: 681
	// (get) Token: 0x06000CBE RID: 3262 RVA: 0x000C061E File Offset: 0x000BEA1E
	public PLANT_PHASE phase
	{
		get
		{
			return this._phase;
		}
	}

	// Token: 0x06000CBF RID: 3263 RVA: 0x000C0628 File Offset: 0x000BEA28
	public virtual void Init()
	{
		// Each of the 10 phase slots takes its length from the clip with the same index in
		// _animName. Phases with no clip keep their configured length, and a length of 0 makes
		// NextPhase skip that phase.
		for(int i = 0; i < 10; i++)
		{
			if(XUtility.ExsistAnim(this.anim, BasePlant._animName[i]))
			{
				// The attack and attack-loop clips are sped up or slowed down to last exactly
				// attackLoopPeriod. For example, a 0.5 s clip with a 0.25 s period plays at speed
				// 2.
				if(i == 4 || i == 3)
				{
					this.param.phaseLength[i] = this.param.attackLoopPeriod;
					XUtility.GetAnim(this.anim, BasePlant._animName[i]).speed = XUtility.GetAnim(this.anim, BasePlant._animName[i]).length / (float)this.param.phaseLength[i];
				}
				else
				{
					this.param.phaseLength[i] = (double)XUtility.GetAnim(this.anim, BasePlant._animName[i]).length;
				}
			}
		}
		this._ammoCount = this.param.ammoCount;
		// The ammo and upgrade values must be set before the first NextPhase, which moves from NO
		// into the first real phase.
		this.AfterUpgrade();
		this.NextPhase();
	}

	// Token: 0x06000CC0 RID: 3264 RVA: 0x000C0770 File Offset: 0x000BEC70
	public void Start()
	{
		if(Upgrade.IsAddDamage())
		{
			int num = 0;
			if(base.GetType() == typeof(SunflowerAG))
			{
				num = 2;
			}
			else if(base.GetType() == typeof(Tomato))
			{
				num = 4;
			}
			else if(base.GetType() == typeof(Corn))
			{
				num = 4;
			}
			else if(base.GetType() == typeof(Peas))
			{
				num = 2;
			}
			else if(base.GetType() == typeof(Cucumber))
			{
				num = 4;
			}
			else if(base.GetType() == typeof(Pumpkin))
			{
				num = 4;
			}
			else if(base.GetType() == typeof(Pepper))
			{
				num = 4;
			}
			// The reload loop count never goes below 1 after the damage upgrade. Pumpkin is
			// reduced too, unlike in the point-scoring methods.
			this.param.reloadLoopCount = Mathf.Max(1, this.param.reloadLoopCount - num);
		}
	}

	// Token: 0x06000CC1 RID: 3265 RVA: 0x000C086D File Offset: 0x000BEC6D
	public virtual void AfterUpgrade()
	{
		this._upgradeValue = Upgrade.GetValue(this.upgradeEntity);
	}

	// Token: 0x06000CC2 RID: 3266 RVA: 0x000C0880 File Offset: 0x000BEC80
	public virtual bool HitTest(Vector2 position)
	{
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			return false;
		}
		Vector2 point = new Vector2(position.x - base.transform.position.x, position.y - base.transform.position.y);
		return this._hitRect.Contains(point);
	}

	// Token: 0x06000CC3 RID: 3267 RVA: 0x000C08E0 File Offset: 0x000BECE0
	public virtual void Aim(Vector2 position)
	{
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			return;
		}
		// Aiming is accepted only from idle through aim loop. A first touch while idle starts the
		// aim phase with blending.
		if(this._phase >= PLANT_PHASE.IDLE && this._phase <= PLANT_PHASE.AIM_LOOP)
		{
			if(this._phase == PLANT_PHASE.IDLE)
			{
				this._time = 0f;
				this.NextPhase(true);
			}
			Vector2 vector = new Vector2(base.transform.position.x, base.transform.position.y + CONST.CELL_RADIUS);
			// A target is taken only if it is at least 1.2 cell radii to the right of the head and
			// at least 2 radii away. Otherwise the previous _aimPosition is kept.
			if(position.x - vector.x >= CONST.CELL_RADIUS * 1.2f)
			{
				if((position - vector).sqrMagnitude >= 4f * CONST.CELL_RADIUS * CONST.CELL_RADIUS)
				{
					this._aimPosition = position;
				}
			}
		}
	}

	// Token: 0x06000CC4 RID: 3268 RVA: 0x000C09B4 File Offset: 0x000BEDB4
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
				// A shot during aim start is queued, and NextPhase fires it as soon as the aim
				// loop is reached.
				this._mustShot = true;
			}
		}
		if(this._phase >= PLANT_PHASE.RELOAD_START && this._phase < PLANT_PHASE.RELOAD_END)
		{
			// A shot during reload only shows the reload bubble, once per reload cycle (_canBuble
			// is reset when the plant returns to idle).
			if(this._canBuble)
			{
				this._buble = BubleText.Create(base.transform.position + new Vector3(0.3f, 0.6f), BUBLE_TYPE.RELOAD, 2.5f);
				this._canBuble = false;
			}
			GameLogic.IntroTutorial();
		}
	}

	// Token: 0x06000CC5 RID: 3269 RVA: 0x000C0A8E File Offset: 0x000BEE8E
	public virtual void Shot(bool quake)
	{
		this.Shot();
	}

	// Token: 0x06000CC6 RID: 3270 RVA: 0x000C0A98 File Offset: 0x000BEE98
	public BaseAmmo MakeShot(bool spendPoints)
	{
		if(spendPoints)
		{
			// Each paid shot starts a new wave number, so ImpactAmmo gives back the points at most
			// once per shot, even if its ammo hits many times.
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

	// Token: 0x06000CC7 RID: 3271 RVA: 0x000C0BF0 File Offset: 0x000BEFF0
	public virtual BaseAmmo MakeShot()
	{
		BaseAmmo baseAmmo = UnityEngine.Object.Instantiate<BaseAmmo>(this.ammo);
		baseAmmo.transform.position = this.mouth.position;
		baseAmmo.transform.parent = base.transform.parent;
		if(!(this is Peas))
		{
			// Any shot from a plant that is not Peas resets the PEAS_AMMO achievement counter.
			MelriRo_Progress.ResetParam(ACHIEVEMENT.PEAS_AMMO);
		}
		if(this._gadgetLevel > 0)
		{
			if(base.GetType() == typeof(SunflowerAG))
			{
				BaseAmmo baseAmmo2 = baseAmmo;
				// The per-level damage tables are indexed by _gadgetLevel - 1. TakeGadget limits
				// the level to 1..3, so each table needs at least three entries.
				baseAmmo2._damage += CONST.SUNFLOWER_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Tomato))
			{
				BaseAmmo baseAmmo3 = baseAmmo;
				baseAmmo3._damage += CONST.TOMATO_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Corn))
			{
				BaseAmmo baseAmmo4 = baseAmmo;
				baseAmmo4._damage += CONST.CORN_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Peas))
			{
				BaseAmmo baseAmmo5 = baseAmmo;
				baseAmmo5._damage += CONST.PEAS_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Cucumber))
			{
				BaseAmmo baseAmmo6 = baseAmmo;
				baseAmmo6._damage += CONST.CUCUMBER_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Pumpkin))
			{
				BaseAmmo baseAmmo7 = baseAmmo;
				baseAmmo7._damage += CONST.PUMPKIN_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
			else if(base.GetType() == typeof(Pepper))
			{
				BaseAmmo baseAmmo8 = baseAmmo;
				baseAmmo8._damage += CONST.PEPPER_SECRET_ADD_DAMAGE[this._gadgetLevel - 1];
			}
		}
		baseAmmo.wave = this._wave;
		baseAmmo.plant = this;
		return baseAmmo;
	}

	// Token: 0x06000CC8 RID: 3272 RVA: 0x000C0DE8 File Offset: 0x000BF1E8
	public void ImpactAmmo(int wave)
	{
		// Only the first hit of a wave scores. Later hits from the same wave, such as extra loop
		// shots that carry the same _wave, are ignored.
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

	// Token: 0x06000CC9 RID: 3273 RVA: 0x000C0F39 File Offset: 0x000BF339
	protected virtual void RotateHead()
	{
	}

	// Token: 0x06000CCA RID: 3274 RVA: 0x000C0F3C File Offset: 0x000BF33C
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
		// On pause the current clip time is saved once and the clip is stopped. When play resumes
		// it restarts from that time, and phase timing is frozen meanwhile because UpdatePhase
		// does not run.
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

	// Token: 0x06000CCB RID: 3275 RVA: 0x000C20D0 File Offset: 0x000C04D0
	protected virtual void UpdatePhase()
	{
		this._time += Time.deltaTime;
		// The time left over is carried into the next phase instead of being dropped, so frame
		// jitter does not build up. Idle is routed through NO so that NextPhase increments it back
		// to IDLE, which loops idle. An aim loop with no queued shot goes back to AIM_START, so
		// the aim loop repeats.
		if((double)this._time >= this.param.phaseLength[(int)this._phase])
		{
			this._time = this._time - (float)this.param.phaseLength[(int)this._phase];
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

	// Token: 0x06000CCC RID: 3276 RVA: 0x000C2164 File Offset: 0x000C0564
	protected void UpdateReload()
	{
		// num is the whole reload time: start, plus loopCount loops, plus end. The bar shows the
		// remaining fraction. For example, start 0.5, 2 loops of 1, end 0.5 gives 3 s. Halfway
		// through the start phase the bar is at 1 - 0.5·(0.5/3) ≈ 0.92.
		float num = (float)this.param.phaseLength[6];
		num += (float)((double)this.param.reloadLoopCount * this.param.phaseLength[7]);
		num += (float)this.param.phaseLength[8];
		float num2 = (float)(this.param.phaseLength[(int)this._phase] - (double)this._time) / (float)this.param.phaseLength[(int)this._phase];
		switch(this._phase)
		{
		case PLANT_PHASE.RELOAD_START:
			if(this.ammoInfo != null)
			{
				this.ammoInfo.Reload(1f - (1f - num2) * ((float)this.param.phaseLength[6] / num));
			}
			break;
		case PLANT_PHASE.RELOAD_LOOP:
			if(this.ammoInfo != null)
			{
				this.ammoInfo.Reload(((float)this.param.phaseLength[8] + (float)(this._reloadLoopCount - 1) * (float)this.param.phaseLength[7] + num2 * (float)this.param.phaseLength[7]) / num);
			}
			break;
		case PLANT_PHASE.RELOAD_END:
			if(this.ammoInfo != null)
			{
				this.ammoInfo.Reload(num2 * (float)this.param.phaseLength[8] / num);
			}
			break;
		}
	}

	// Token: 0x06000CCD RID: 3277 RVA: 0x000C230C File Offset: 0x000C070C
	private void NextPhase()
	{
		this.NextPhase(false);
	}

	// Token: 0x06000CCE RID: 3278 RVA: 0x000C2318 File Offset: 0x000C0718
	protected virtual void NextPhase(bool blend)
	{
		switch(this._phase)
		{
		// This is the phase that has just ended. It decides the next one, and the shared _phase++
		// below moves on from it. Setting the enum to the phase before the target makes the
		// increment land on the target.
		case PLANT_PHASE.ATTACK:
			if(this.param.attackLoopCount > 0)
			{
				this._attackLoopCount = this.param.attackLoopCount;
			}
			else
			{
				this._phase = PLANT_PHASE.ATTACK_LOOP;
			}
			// One round is spent and paid for per attack, while the extra attack-loop shots are
			// free and share the same wave.
			this._ammoCount--;
			if(this.ammoInfo)
			{
				this.ammoInfo.SetInfo(this._ammoCount, this.param.ammoCount);
			}
			this._mustShot = false;
			this.MakeShot(true);
			break;
		case PLANT_PHASE.ATTACK_LOOP:
			this._attackLoopCount--;
			if(this._attackLoopCount > 0)
			{
				this._phase = PLANT_PHASE.ATTACK;
			}
			this.MakeShot();
			break;
		case PLANT_PHASE.RELOAD_START:
			// The reload bonus, or a loop count of 0, skips the reload loop and goes straight to
			// the reload end.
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
		this._phase++;
		// The phase after the last normal one is VICTORY, so here it wraps to IDLE with full ammo.
		// A real victory is only entered through Victory().
		if(this._phase == PLANT_PHASE.VICTORY)
		{
			this._phase = PLANT_PHASE.IDLE;
			this._ammoCount = this.param.ammoCount;
			this._canBuble = true;
		}
		if(this._phase == PLANT_PHASE.RELOAD_START)
		{
			// After an attack, reload starts only when the ammo is empty. Otherwise the plant goes
			// back to idle.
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
		if(this._phase == PLANT_PHASE.AIM_LOOP && this._mustShot)
		{
			this._mustShot = false;
			this.NextPhase();
			return;
		}
		// A phase with zero length is passed through at once, recursively, so every step of the
		// chain must lead to a phase with a positive length.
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
			XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).time = this._time * XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).speed;
		}
	}

	// Token: 0x06000CCF RID: 3279 RVA: 0x000C2619 File Offset: 0x000C0A19
	public virtual void StartReload()
	{
		this._phase = PLANT_PHASE.RELOAD_START;
		this._time = 0f;
		this.anim.Play(XUtility.GetAnim(this.anim, BasePlant._animName[(int)this._phase]).name);
		this.PlaySound(this.relSound);
	}

	// Token: 0x06000CD0 RID: 3280 RVA: 0x000C2657 File Offset: 0x000C0A57
	public virtual void ShowAim()
	{
		if(this._phase != PLANT_PHASE.AIM_LOOP)
		{
			return;
		}
	}

	// Token: 0x06000CD1 RID: 3281 RVA: 0x000C2660 File Offset: 0x000C0A60
	public virtual void SetInfo()
	{
		if(this.ammoInfo)
		{
			this.ammoInfo.SetInfo(this.param.ammoCount, this.param.ammoCount);
		}
	}

	// Token: 0x06000CD2 RID: 3282 RVA: 0x000C2688 File Offset: 0x000C0A88
	public virtual void Awake()
	{
		// CHARACTER_SIZE_MULTIPLIER is set in BaseMenu.Init, so a menu must wake before plants are
		// created or they get the default scale.
		base.transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * BasePlant.SIZE;
		CameraDebug.onPostRenderCallback = (CameraDebug.DeferredResultDelegate)Delegate.Combine(CameraDebug.onPostRenderCallback, new CameraDebug.DeferredResultDelegate(this.ShowAim));
		this.Init();
		if(this.ammoInfo)
		{
			this.ammoInfo.SetInfo(0, 0);
		}
	}

	// Token: 0x06000CD3 RID: 3283 RVA: 0x000C26FC File Offset: 0x000C0AFC
	public void TakeGadget()
	{
		// Gadget levels stop at 3, and each level picks gadgets[level - 1], so three prefabs are
		// needed.
		if(this._gadgetLevel >= 3)
		{
			return;
		}
		this._gadgetLevel++;
		UnityEngine.Object.Destroy(this.glow);
		this.glow = null;
		if(this.glow == null)
		{
			this.glow = (GameObject)UnityEngine.Object.Instantiate(this.gadgets[this._gadgetLevel - 1]);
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
		this._ammoCount = this.param.ammoCount;
		// A negative or zero reload loop count is forced to 1 after gadget reductions. Loop counts
		// above 128 are treated as out of range.
		if(this.param.reloadLoopCount > 128 || this.param.reloadLoopCount <= 0)
		{
			this.param.reloadLoopCount = 1;
		}
		this._reloadLoopCount = this.param.reloadLoopCount;
		// During a reload the ammo bar belongs to the reload progress, so it is not overwritten
		// here.
		if(this._phase < PLANT_PHASE.RELOAD_START || this._phase > PLANT_PHASE.RELOAD_END)
		{
			if(this.ammoInfo)
			{
				this.ammoInfo.SetInfo(this._ammoCount, this.param.ammoCount);
			}
		}
	}

	// Token: 0x06000CD4 RID: 3284 RVA: 0x000C2A67 File Offset: 0x000C0E67
	public int GetGadgetLevel()
	{
		return this._gadgetLevel;
	}

	// Token: 0x06000CD5 RID: 3285 RVA: 0x000C2A6F File Offset: 0x000C0E6F
	public virtual void OnDestroy()
	{
		CameraDebug.onPostRenderCallback = (CameraDebug.DeferredResultDelegate)Delegate.Remove(CameraDebug.onPostRenderCallback, new CameraDebug.DeferredResultDelegate(this.ShowAim));
	}

	// Token: 0x06000CD6 RID: 3286 RVA: 0x000C2A74 File Offset: 0x000C0E74
	protected virtual void InitParameters()
	{
		// Subclasses call this to replace the default hit rectangle with a smaller one, measured
		// relative to the plant's position.
		this._hitRect = new Rect(-CONST.CELL_RADIUS * 1f, -CONST.CELL_RADIUS * 0.5f, CONST.CELL_RADIUS * 1.5f, CONST.CELL_RADIUS * 1.5f);
	}

	// Token: 0x06000CD7 RID: 3287 RVA: 0x000C2AC4 File Offset: 0x000C0EC4
	public virtual void ShowTraectory()
	{
	}

	// Token: 0x06000CD8 RID: 3288 RVA: 0x000C2AC8 File Offset: 0x000C0EC8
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

	// Token: 0x06000CD9 RID: 3289 RVA: 0x000C2B40 File Offset: 0x000C0F40
	private void AddAudio()
	{
		GameObject gameObject = new GameObject("Sound");
		gameObject.transform.parent = base.transform;
		gameObject.transform.localPosition = Vector3.zero;
		this._audio = gameObject.AddComponent<ZeroZed>();
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.maxDistance = 20f;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
	}

	// Token: 0x06000CDA RID: 3290 RVA: 0x000C2B9C File Offset: 0x000C0F9C
	protected void PlaySound(AudioClip clip)
	{
		if(this._audio == null)
		{
			this.AddAudio();
		}
		if(clip != null)
		{
			((Component)this._audio).GetComponent<AudioSource>().clip = clip;
			((Component)this._audio).GetComponent<AudioSource>().Play();
		}
	}

	// Token: 0x04000F6E RID: 3950
	public const float SIZE = 0.8f;

	// Token: 0x04000F6F RID: 3951
	public Transform[] upgrade;

	// Token: 0x04000F70 RID: 3952
	protected PLANT_PHASE _phase = PLANT_PHASE.NO;

	// Token: 0x04000F71 RID: 3953
	protected Rect _hitRect = new Rect(-CONST.CELL_RADIUS * 1.5f, -CONST.CELL_RADIUS * 0.75f, CONST.CELL_RADIUS * 2.25f, CONST.CELL_RADIUS * 2f);

	// Token: 0x04000F72 RID: 3954
	public PlantParameter param;

	// Token: 0x04000F73 RID: 3955
	public Animation anim;

	// Token: 0x04000F74 RID: 3956
	protected int _attackLoopCount;

	// Token: 0x04000F75 RID: 3957
	private int _reloadLoopCount;

	// Token: 0x04000F76 RID: 3958
	protected Vector2 _aimPosition = Vector2.zero;

	// Token: 0x04000F77 RID: 3959
	protected bool _mustShot;

	// Token: 0x04000F78 RID: 3960
	protected bool _canBuble = true;

	// Token: 0x04000F79 RID: 3961
	protected BubleText _buble;

	// Token: 0x04000F7A RID: 3962
	private List<int> _waves = new List<int>();

	// Token: 0x04000F7B RID: 3963
	protected int _wave;

	// Token: 0x04000F7C RID: 3964
	protected float _time;

	// Token: 0x04000F7D RID: 3965
	protected int _upgradeValue;

	// Token: 0x04000F7E RID: 3966
	public UPGRADE_ENTITY upgradeEntity = UPGRADE_ENTITY.FERTILIZER;

	// Token: 0x04000F7F RID: 3967
	public AudioClip relSound;

	// Token: 0x04000F80 RID: 3968
	public GameObject glow;

	// Token: 0x04000F81 RID: 3969
	private int _gadgetLevel;

	// Token: 0x04000F82 RID: 3970
	public BaseAmmo ammo;

	// Token: 0x04000F83 RID: 3971
	public AmmoInfo ammoInfo;

	// Token: 0x04000F84 RID: 3972
	public Transform mouth;

	// Token: 0x04000F85 RID: 3973
	public Transform head_;

	// Token: 0x04000F86 RID: 3974
	protected float _chargeTime;

	// Token: 0x04000F87 RID: 3975
	protected float _maxChargeTime;

	// Token: 0x04000F88 RID: 3976
	protected int _ammoCount;

	// Token: 0x04000F89 RID: 3977
	protected int _maxAmmoCount;

	// Token: 0x04000F8A RID: 3978
	protected Material mat;

	// Token: 0x04000F8B RID: 3979
	public AudioClip deathSound;

	// Token: 0x04000F8C RID: 3980
	public AudioClip attackSound;

	// Token: 0x04000F8D RID: 3981
	protected ZeroZed _audio;

	// Token: 0x04000F8E RID: 3982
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

	// Token: 0x04000F8F RID: 3983
	private float _currentAnimPos = -1f;

	// Token: 0x04000F90 RID: 3984
	public GameObject[] gadgets;
}
