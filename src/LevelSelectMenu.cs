/*
 * Runs the level-select map screen. Setup reads saved level points to lock each level button or
 * set its stars, places the player avatar and the boss avatars, sets the location lock overlays
 * and scrolls the map. When a level has just been passed, Setup sets _time to 1. Update then
 * counts it down, moves the avatar along a cubic Bezier path between buttons, moves or shrinks a
 * boss, slides an unlock balloon, and at the end opens the briefing. Purchases go through WaitMenu
 * dialogs with success callbacks. Discount, coin and server-state events refresh the discount
 * icons, the shop badge and the friend avatars.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System;

public class LevelSelectMenu : CurrencyMenu
{
    #region Fields

    public ShopMenu shopMenu;
    public LocationMapNew locationMapNew;
    public ScrollRect mapScroll;

    #region Setup
    /// <summary>
    /// Requests the walk animation on the next Setup. Setup rewrites it to whether _time is
    /// positive, and Update clears it when the animation ends. While it is set, SetActive leaves
    /// the Discount steps to the end of the animation.
    /// </summary>
    public static bool needMove = false;
    /// <summary>
    /// Indexed by global level number, location * LEVELS_IN_LOCATION + level.
    /// GameLogic.levelLocationNumber and the friends' places index it directly.
    /// </summary>
    public LevelButtonNew[] buttons;
    public Sprite[] buttonBackSprites;
    public RawImage myAvatar;
    public FriendAvatar[] friendAvatars;
    /// <summary>
    /// One entry per element of the bosses array built in Setup, in the same order.
    /// </summary>
    public RectTransform[] bossAvatars;
    public Flags flags;

    [System.Serializable]
    public class LocationLock
    {
        public UnityEngine.UI.Text starLabels;
        public GameObject unlockButton;
        public RectTransform baloon;
        public RawImage dark;
    }

    public LocationLock[] locationLocks;
    public RawImage hole;
    #endregion

    #region Start
    /// <summary>
    /// Animation progress. It runs from 1 down to 0 in Update, and while it is positive lockInput
    /// is shown.
    /// </summary>
    private float _time;
    /// <summary>
    /// A null currButton means the current level's location is still locked, so the avatar stays
    /// parked on prevButton and the walk is skipped.
    /// </summary>
    private LevelButtonNew currButton;
    private LevelButtonNew prevButton;
    private Transform _bossMove;
    /// <summary>
    /// Target button index for the moving boss, or -1 when the boss should shrink and disappear
    /// instead.
    /// </summary>
    private int _bossMoveTo;

    /// <summary>
    /// Set by OpenLocation after its Setup call, because Setup clears _openBaloon at its start.
    /// </summary>
    private RectTransform _openBaloon;
    private RawImage _openLocationDark;
    #endregion

    #region Update
    public GameObject lockInput;
    /// <summary>
    /// Number of Update frames that still re-apply the map scroll. SetActive sets it to 2, so the
    /// first two Update calls after opening scroll, since --_scroll stays at or above 0 twice.
    /// </summary>
    private int _scroll;
    #endregion

    #region Menus
    public BriefingMenu briefingMenu;
    public WaitMenu healthMenu;
    public WaitMenu waitMenu;
    public MainMenu mainMenu;
    #endregion

    public UnityEngine.UI.Image[] buttonIcons;
    public Sprite[] buttonIconSprites;

    public HotDealMenu hotDealMenu;
    public WaitMenu openLocationWindow;
    public UnityEngine.UI.Text shopCount;

    #endregion

    #region NonPublic methods

    /// <summary>
    /// Sets needMove before running Setup so that Setup starts the walk animation. Only a positive
    /// locationNumber has a lock to open.
    /// </summary>
    public void OpenLocation(int locationNumber, bool hideBoss = true, bool needScroll = false)
    {
        needMove = true;
        Setup(needScroll);

        // A boss that would otherwise animate is hidden and dropped, so Update animates only the
        // balloon and the avatar.
        if (_bossMove != null && hideBoss)
        {
            _bossMove.gameObject.SetActive(false);
            _bossMove = null;
        }

        if (locationNumber > 0)
        {
            LocationLock openLocation = locationLocks[locationNumber];

            _openBaloon = openLocation.baloon;
            _openLocationDark = openLocation.dark;

            if (!openLocation.baloon.gameObject.activeSelf)
            {
                openLocation.baloon.gameObject.SetActive(true);
            }
            // The dark overlay starts fully covering, with uvRect.x at 0. Update then slides x
            // down to -1 as the balloon rises.
            openLocation.dark.gameObject.SetActive(true);
            openLocation.dark.material.mainTextureOffset = Vector2.right * 0f;
            Rect r = openLocation.dark.uvRect;
            r.x = 0;
            openLocation.dark.uvRect = r;
        }
    }
    #endregion

    public override void SetActive(bool value)
    {
        // Read before base.SetActive so that it describes the state before this call.
        bool firstOpen = !gameObject.activeInHierarchy;
        base.SetActive(value);

        if (value)
        {
            if (firstOpen)
            {
                Setup();

                // During a pending animation these Discount steps are skipped here, because Update
                // runs the same steps when the animation finishes.
                if (!needMove)
                {
                    Discount.StartNext();
                    Discount.RemoveUnavailable();
                    if (Discount.isNew)
                    {
                        Discount.isNew = false;
                    }
                }
                // Re-applies the scroll for the next two frames.
                _scroll = 2;
            }
        }
    }


    #region Methods

    /// <summary>
    /// Rebuilds the whole map from saved progress, so it can be called again after any change.
    /// OpenLocation calls it, and it may itself call OpenLocation.
    /// </summary>
    public void Setup(bool needScroll = true)
    {
        _openBaloon = null;
        for (int i = 0; i < buttons.Length; i++)
        {
            int locationNumber = i / CONST.LEVELS_IN_LOCATION;
            int levelNumber = i % CONST.LEVELS_IN_LOCATION;
            LevelButtonNew b = buttons[i];

            // A level is open if it is the first level, has points, or its predecessor has points.
            // For level 0 of a location the predecessor is level 29 of the previous location. Open
            // levels get 0 stars until played, and locked levels get -1.
            if (i == 0 || MelriRo_Progress.GetLevelPoints(locationNumber, levelNumber) > 0 || i > 0 && ((levelNumber > 0 && MelriRo_Progress.GetLevelPoints(locationNumber, levelNumber - 1) > 0) || (levelNumber == 0 && MelriRo_Progress.GetLevelPoints(locationNumber - 1, 29) > 0)))
            {
                if (locationNumber < 3)
                {
                    // Runs for every open level in locations 0 to 2 in ascending order, so the
                    // last open level is the one that stays set.
                    GameLogic.SetLevelLocationNumber(levelNumber, locationNumber);
                }
                b.SetStarCount(MelriRo_Progress.GetLevelPoints(locationNumber, levelNumber) <= 0 ? 0 : MelriRo_Progress.GetLevelStars(locationNumber, levelNumber));
            }
            else
            {
                b.SetStarCount(-1);
            }
        }
        currButton = buttons[GameLogic.levelLocationNumber];
        // removeNum is the level before the current one. It is -1 at the very first level, where
        // prevButton is null.
        int removeNum = GameLogic.levelLocationNumber - 1;
        prevButton = removeNum < 0 ? null : buttons[removeNum];
        if (flags != null)
        {
            flags.ShowFlag(removeNum);
        }
        // The location that holds the current level. If it is still locked, is below 3 and the
        // star count reaches its price, it is unlocked right away. The method returns because
        // OpenLocation reruns Setup.
        int unlockedLocationNumber = (removeNum + 1) / CONST.LEVELS_IN_LOCATION;

        if (!Upgrade.WasLocationUnlocked(unlockedLocationNumber) && unlockedLocationNumber < 3 && MelriRo_Progress.GetStarCount() >= CONST.LOCATION_START_PRICE[unlockedLocationNumber])
        {
            needMove = true;
            OpenLocation(Upgrade.UnlockNextLocation(true), false, true);
            return;
        }

        Upgrade.CheckUnlock();

        // The current level lies in a locked location. Its button is hidden and the avatar sits on
        // prevButton. When animating, currButton is cleared so Update skips the walk.
        if (!Upgrade.WasLocationUnlocked((removeNum + 1) / CONST.LEVELS_IN_LOCATION))
        {
            currButton.SetStarCount(-1);

            myAvatar.GetComponent<RectTransform>().anchorMin = myAvatar.GetComponent<RectTransform>().anchorMax = prevButton.GetComponent<RectTransform>().anchorMax;
            myAvatar.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            if (needMove)
            {
                _time = 1;
                currButton = null;
                // Lowers removeNum so the boss scan below, which starts at removeNum + 1, begins
                // at the level just passed.
                removeNum--;
            }
        }
        else if (needMove && prevButton != null)
        {
            _time = 1;
            currButton.SetStarCount(-1);
            prevButton.SetStarCount(0);
            myAvatar.GetComponent<RectTransform>().anchorMin = myAvatar.GetComponent<RectTransform>().anchorMax = prevButton.GetComponent<RectTransform>().anchorMax;
            myAvatar.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            removeNum--;
        }
        else
        {
            // No animation, so the avatar is anchored directly on the current level's button.
            myAvatar.GetComponent<RectTransform>().anchorMin = myAvatar.GetComponent<RectTransform>().anchorMax = currButton.GetComponent<RectTransform>().anchorMax;
            myAvatar.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        #region Set boss
        _bossMove = null;
        _bossMoveTo = -1;
        BOSS_TYPE[] bosses = {
            BOSS_TYPE.DEFAULT,
            BOSS_TYPE.DRACULA,
            BOSS_TYPE.ZOMBOPOLEON,
            BOSS_TYPE.DYSON,
            BOSS_TYPE.KING
        };

        // For each boss, i starts at the current level, or at the level just passed when
        // animating. If a boss dies or retires there, that level has points and i is below 88, the
        // boss is shown there as _bossMove. The scan then looks ahead for its next such level, and
        // if up to 120 finds none, _bossMoveTo stays -1 so the boss shrinks. When several bosses
        // match, _bossMove ends up as the last one.
        for (int bossTypeIndex = 0; bossTypeIndex < 5; bossTypeIndex++)
		{
            int i = removeNum + 1;
            if (CONST.MUST_BOSS_DIE(bosses[bossTypeIndex], i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION) || CONST.MUST_BOSS_RETIRE(bosses[bossTypeIndex], i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION))
            {
                if (MelriRo_Progress.GetLevelPoints(i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION) > 0 && i < 88)
                {
                    bossAvatars[bossTypeIndex].gameObject.SetActive(true);
                    bossAvatars[bossTypeIndex].GetComponent<RectTransform>().anchorMin = bossAvatars[bossTypeIndex].GetComponent<RectTransform>().anchorMax = buttons[i].GetComponent<RectTransform>().anchorMax;
                    bossAvatars[bossTypeIndex].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    _bossMove = bossAvatars[bossTypeIndex];

                    i++;

                    for (; i < 120; i++)
                    {
                        if (CONST.MUST_BOSS_DIE(bosses[bossTypeIndex], i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION) || CONST.MUST_BOSS_RETIRE(bosses[bossTypeIndex], i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION))
                        {
                            _bossMoveTo = i;
                            break;
                        }
                    }
                    continue;
                }
            }

            // Otherwise the boss is parked on the first matching level at or after i.
            for (; i < 120; i++)
            {
                if (CONST.MUST_BOSS_DIE(bosses[bossTypeIndex], i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION) || CONST.MUST_BOSS_RETIRE(bosses[bossTypeIndex], i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION))
                {
                    bossAvatars[bossTypeIndex].gameObject.SetActive(true);
                    bossAvatars[bossTypeIndex].GetComponent<RectTransform>().anchorMin = bossAvatars[bossTypeIndex].GetComponent<RectTransform>().anchorMax = buttons[i].GetComponent<RectTransform>().anchorMax;
                    bossAvatars[bossTypeIndex].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    break;
                }
            }

            // The boss is hidden if the scan reached 90 or more, which includes running to 120
            // with no match, or if that level already has points.
            if (i >= 90 || MelriRo_Progress.GetLevelPoints(i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION) > 0)
            {
                bossAvatars[bossTypeIndex].gameObject.SetActive(false);
            }
        }

        #endregion

        // Each location's unlock button appears once level 29 of the previous location has points.
        // The label shows current stars over the location price.
        for(int i = 1; i < locationLocks.Length; i++)
        {
            LocationLock ll = locationLocks[i];
            ll.unlockButton.SetActive(MelriRo_Progress.GetLevelPoints(i - 1, 29) > 0);
            ll.starLabels.text = MelriRo_Progress.GetStarCount() + "/" + CONST.LOCATION_START_PRICE[i];

            if (i < 3)
            {
                if (Upgrade.WasLocationUnlocked(i))
                {
                    ll.baloon.gameObject.SetActive(false);
                    ll.dark.gameObject.SetActive(false);
                }
                else
                {
                    if (!ll.baloon.gameObject.activeSelf)
                    {
                        ll.baloon.gameObject.SetActive(true);
                    }
                    ll.dark.gameObject.SetActive(true);
                    Rect r = ll.dark.uvRect;
                    // An unlocked previous location sets x to 0, otherwise 1, so the dark overlay
                    // shifts.
                    r.x = Upgrade.WasLocationUnlocked(i - 1) ? 0 : 1f;
                    ll.dark.uvRect = r;
                }
                // Resets the balloon position so that a new Setup undoes the rise Update applied.
                ll.baloon.anchoredPosition = Vector2.zero;
            }
            else
            {
                ll.baloon.gameObject.SetActive(false);
            }
        }
        // needMove stays set only if a branch above started the animation by setting _time.
        needMove = _time > 0f;

        if (needScroll)
        {
            // scroll
            float ratio = (float)Screen.width / Screen.height;
            float scrollValueForce;
            if (currButton != null)
            {
                // The target is the current button's anchor x, the midpoint with prevButton when
                // both exist, or prevButton alone when current is null. For example, anchor 0.3
                // becomes 0.4 after dividing by 0.75. At a 16:9 ratio of 1.778, 0.4 * 24 / 22.222
                // - 0.889 / 24 gives about 0.395, which is then clamped to 0–1.
                scrollValueForce = currButton.GetComponent<RectTransform>().anchorMin.x;
                if (prevButton != null)
                {
                    scrollValueForce = 0.5f * (scrollValueForce + prevButton.GetComponent<RectTransform>().anchorMin.x);
                }
            }
            else
            {
                scrollValueForce = prevButton.GetComponent<RectTransform>().anchorMin.x;
            }
            scrollValueForce *= 1f / 0.75f;
            scrollValueForce = Mathf.Clamp01(scrollValueForce * 24f / (24f - ratio) - (0.5f * ratio) / 24f);
            Vector2 value = scrollValueForce * Vector2.right;
            mapScroll.normalizedPosition = value;
            ScrollMap(value);

        }

        // start level and map animation
        if (currButton == buttons[0] && CameraHorFOV.needAnim)
        {
            hole.gameObject.SetActive(true);
            Material holeMaterial = hole.material;
            holeMaterial.SetFloat("_Cutoff", 0f);
            StartCoroutine(Hole(1f));
        }
    }

    /// <summary>
    /// After two end-of-frame waits, the cutoff is driven by 1 - EaseOutCubic(time) while time
    /// falls to 0. It then clears needAnim, so the intro plays once, and opens the briefing for
    /// level 0.
    /// </summary>
    private IEnumerator Hole(float time)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        Material holeMaterial = hole.material;
        holeMaterial.SetFloat("_Cutoff", 0f);

        while (time > 0f)
        {
            time -= Time.deltaTime;
            holeMaterial.SetFloat("_Cutoff", 1f - Easing.EaseOutCubic(time));
            yield return new WaitForEndOfFrame();
        }
        hole.gameObject.SetActive(false);
        CameraHorFOV.needAnim = false;
        PlayLevel(0);
    }

    public override void Update()
    {
        base.Update();

        lockInput.SetActive(_time > 0);

        // Same scroll computation as in Setup, repeated for the frames counted by _scroll.
        if (--_scroll >= 0)
        {
            // scroll
            float ratio = (float)Screen.width / Screen.height;
            float scrollValueForce;
            if (currButton != null)
            {
                scrollValueForce = currButton.GetComponent<RectTransform>().anchorMin.x;
                if (prevButton != null)
            {
                    scrollValueForce = 0.5f * (scrollValueForce + prevButton.GetComponent<RectTransform>().anchorMin.x);
                }
            }
            else
            {
                scrollValueForce = prevButton.GetComponent<RectTransform>().anchorMin.x;
            }
            scrollValueForce *= 1f / 0.75f;
            scrollValueForce = Mathf.Clamp01(scrollValueForce * 24f / (24f - ratio) - (0.5f * ratio) / 24f);
            Vector2 value = scrollValueForce * Vector2.right;
            mapScroll.normalizedPosition = value;
            ScrollMap(value);

        }

        if (_time > 0f)
		{
            // Dividing by 2.75 makes the full run from 1 to 0 take about 2.75 seconds.
            _time -= Time.deltaTime / 2.75f;

            // Global index of the level just passed, one before the current level.
            int i = GameLogic.locationNumber * CONST.LEVELS_IN_LOCATION + GameLogic.levelNumber - 1;

            if (_time <= 0.25f && currButton != null)
            {
                currButton.SetStarCount(0);
            }

            if (_bossMove != null)
            {
                if (_bossMoveTo >= 0)
                {
                    // The boss travels four buttons over the animation, starting at i. For
                    // example, with i = 10 and _time = 0.5, tt is 12, so the segment runs from
                    // button 12 to button 13, with the fraction inverted and smoothstepped twice.
                    // A value of 1 gives button 12's position.
                    float tt = (i + (1f - _time) * 4);
                    LevelButtonNew segmentEnd = buttons[Mathf.FloorToInt(tt + 1)];
                    LevelButtonNew segmentStart = buttons[Mathf.FloorToInt(tt)];
                    tt = (1 - (tt % 1));
                    tt = (3f - 2f * tt) * tt * tt;
                    tt = (3f - 2f * tt) * tt * tt;

                    _bossMove.position = CalculateBezier(segmentEnd.transform.position, segmentStart.transform.position, segmentEnd.inTangent.transform.position, segmentStart.outTangent.transform.position, tt);
                }
                else
                {
                    // Scale is 1 + 10t - 50t² with t = 1 - _time. It peaks at 1.5 when t is 0.1,
                    // reaches 0 near t = 0.273 and is clamped there. z stays 1.
                    float tt = 1 - _time;
                    tt = tt * 10f - 50 * tt * tt + 1;
                    _bossMove.localScale = (Vector3.up + Vector3.right) * (Mathf.Max(tt, 0)) + Vector3.forward;
                }
            }

            if (_openBaloon != null)
            {
                // The triple smoothstep of _time moves the balloon up by 1300 and the overlay's x
                // from 0 to -1. The overlay is hidden once tt reaches 0.
                float tt = Mathf.Max(_time, 0f);
                tt = (3f - 2f * tt) * tt * tt;
                tt = (3f - 2f * tt) * tt * tt;
                tt = (3f - 2f * tt) * tt * tt;

                _openBaloon.anchoredPosition = Vector3.up * (1300) * (1 - tt);

                _openLocationDark.gameObject.SetActive(tt > 0);
                Rect r = _openLocationDark.uvRect;
                r.x = tt - 1;
                _openLocationDark.uvRect = r;
            }

            // The animation ends at 0, or early below 0.725 when there is no walk, which is about
            // 0.76 seconds in. Both isNew branches open the briefing for the current level.
            if (_time <= 0f || _time < 0.25f + 0.475f && currButton == null)
            {
                _time = 0f;
                needMove = false;

                if (currButton != null)
                {
                    Discount.StartNext();
                    Discount.RemoveUnavailable();
                    if (Discount.isNew)
                    {
                        Discount.isNew = false;
                        PlayLevel(GameLogic.levelLocationNumber);
                    }
                    else
                    {
                        PlayLevel(GameLogic.levelLocationNumber);
                    }
                }
                if (_bossMove != null)
                {
                    if (_bossMoveTo >= 0)
                    {
                        // The boss snaps onto its target button, or disappears if it had none.
                        _bossMove.position = buttons[_bossMoveTo].transform.position;
                    }
                    else
                    {
                        _bossMove.gameObject.SetActive(false);
                    }
                }
            }

            // set stars

            if (currButton != null)
            {
                // i is the last level of its location and no boss is moving, so the full stars
                // show at once. Otherwise the stars fill at one per fifth of the progress, capped
                // by stars earned. For example, _time 0.6 gives (int)(0.4 * 5) = 2.
                if ((i + 1) % CONST.LEVELS_IN_LOCATION == 0 && _bossMove == null)
                {
                    prevButton.SetStarCount(MelriRo_Progress.GetLevelStars(i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION));
                }
                else
                {
                    prevButton.SetStarCount(Mathf.Min(MelriRo_Progress.GetLevelStars(i / CONST.LEVELS_IN_LOCATION, i % CONST.LEVELS_IN_LOCATION), (int)((1f - _time) * 5)));

                }

                LevelButtonNew a = currButton;
                LevelButtonNew b = prevButton;
                float tt = _time;
                // Bezier value 0 is currButton and 1 is prevButton. Since _time falls, the avatar
                // walks from prev to current, offset left by a screen-scaled amount.
                tt = (3f - 2f * tt) * tt * tt;

                myAvatar.transform.position = CalculateBezier(a.transform.position, b.transform.position, a.inTangent.transform.position, b.outTangent.transform.position, tt) - Vector3.right * 0.75f / (Screen.height / 1280f / CanvasScalerAM.scaleFactor);

                float tt1 = (1 - tt);
                tt *= tt;
                tt *= tt;
                tt *= tt;

                tt1 *= tt1;
                tt1 *= tt1;
                tt1 *= tt1;

                // Weights tt^8 and (1 - tt)^8 pull the avatar exactly onto the end buttons. This
                // removes the left offset at both ends of the walk.
                myAvatar.transform.position = myAvatar.transform.position * (1f - tt1 - tt) + tt1 * a.transform.position + tt * b.transform.position;
            }
        }
    }

    public void OnEnable()
    {
        locationMapNew.gameObject.SetActive(true);
    }

    public void OnDisable()
    {
        // Unity's equality also treats a destroyed map object as null here.
        if (locationMapNew != null)
        {
            locationMapNew.gameObject.SetActive(false);
        }
    }

    public void OpenShop(int tab)
    {
        X.Debug.Log("CloseBanner");
        // Closes the banner and shows the large native ad before the shop opens with this menu as
        // its back target.
        CytarenSdk.Instance.CloseBanner();
        CytarenSdk.Instance.ShowBigNativeBottom();
        shopMenu.OpenWithBack(this);
        shopMenu.OpenTab(tab);
    }

    public void ScrollMap(Vector2 value)
    {
        float ratio = (float)Screen.width / Screen.height;
        // Maps the normalized scroll to a map offset. With a ratio of 1.778, x = 0 gives (-0.889 +
        // 0.5) * 10.24 ≈ -3.98, and x = 1 gives about -231.5.
        locationMapNew.Scroll((value.x * (ratio - 24) - ratio * 0.5f + 0.5f) * 10.24f);
    }

    public void PlayLevel(int number)
    {
        X.Debug.Log("CloseBanner");
        CytarenSdk.Instance.CloseBanner();
        Debug.Log("PlayLevel " + number);
        // The briefing is set up for the level before it opens.
        briefingMenu.Setup(number);
        briefingMenu.OpenWithBack(this);
    }
    #endregion

    /// <summary>
    /// Calculates the bezier.
    /// </summary>
    /// <returns>The bezier.</returns>
    /// <param name="outPoint">Out point.</param>
    /// <param name="inPoint">In point.</param>
    /// <param name="outTangent">Out tangent.</param>
    /// <param name="inTangent">In tangent.</param>
    /// <param name="value">Value.</param>
    static Vector3 CalculateBezier(Vector3 outPoint, Vector3 inPoint, Vector3 outTangent, Vector3 inTangent, float value)
    {
        // Cubic Bezier with the control order outPoint, outTangent, inTangent, inPoint. Value 0
        // returns outPoint and value 1 returns inPoint.
        float tt1 = 1f - value;

        return tt1 * tt1 * tt1 *
               outPoint + 3f * (tt1 * tt1 * value *
               outTangent + tt1 * value * value *
               inTangent) + value * value * value *
               inPoint;
    }

    public void ShowLifes()
    {
        healthMenu.Show(String.Empty, String.Empty, false, false, true, this, delegate(bool result) {
            if (result)
            {
                // Confirming spends 2 medals to refill lives. If that fails, an alert offers
                // Cancel or Buy, and index 1 buys the STACK item.
                if (Upgrade.SpendMedals(2))
                {
                    Upgrade.SetMaxLifes();
                }
                else
                {
                    Debug.Log(AMAlerts.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_MEDAL_CAPTION), LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_MEDAL_TEXT), new string[] { LocalizedTexts.GetValue(TEXT_ID.CANCEL), LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON) }, delegate(int index) {
                    if (index == 1)
                    {
                        Action<bool, int> action = delegate (bool success, int value1)
                        {
                            if (success)
                            {
                                // The bought medal count comes from MEDAL_PRICE at value1 - 18.
                                // The 2 medals this refill costs are subtracted.
                                int value = CONST.MEDAL_PRICE[value1 - 18];
                                Upgrade.AddMedals(value - 2);
                                Upgrade.SetMaxLifes();
                                waitMenu.SetActive(false);
                            }
                            else
                            {
                                waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, delegate(bool result1) {
                                });
                            }
                        };

                        waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
                        waitMenu.BuyItem(MelriRo_ITEM.STACK, action);
                    }
                    }));
                }
            }
        });
    }

    public override void ClickBackButton()
    {
        // Returns to the main menu only when this menu is the active popup, or the active
        // top-level menu with no popup open.
        if ((popup && _activePopupMenu == this) || (_activePopupMenu == null && !popup && _activeMenu == this))
        {
            mainMenu.Open();
        }
    }

    public override void Awake()
    {
        base.Awake();

        Discount.onChange += OnChange;
        // Applied immediately after subscribing so the icons match the current list before any
        // change event. OnDestroy unsubscribes.
        OnChange(Discount.list);
    }

    private void OnChange(Discount[] discounts)
    {
        Debug.Log(discounts.Length);

        // Fills the two discount slots. The icon sprite is indexed by the discount type's integer
        // value, and slots past the list length are hidden, so an empty list hides both.
        for (int i = 0; i < 2; i++)
        {
            if (discounts.Length >= i + 1)
            {
                buttonIcons[i].transform.parent.gameObject.SetActive(true);
                buttonIcons[i].sprite = buttonIconSprites[(int)discounts[i].type];
            }
            else
            {
                buttonIcons[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        Discount.onChange -= OnChange;
        Upgrade.onChangeCoins -= OnChangeCoins;
        if (RequestsServer.Instance != null)
        {
            RequestsServer.Instance.onChangeState -= OnFBChangeState;
        }
    }

    #region Events

    public void OpenHotDeal(int index)
    {
        OpenHotDeal(index, null);
    }

    public void OpenHotDeal(int index, System.Action callback)
    {
        hotDealMenu.Show(index, this, callback);
    }

    /// <summary>
    /// A call with one int resolves to this overload, while calls with more arguments reach the
    /// three-parameter OpenLocation. It shows the location name and star progress, and confirming
    /// tries to buy the unlock.
    /// </summary>
    public void OpenLocation(int index)
    {
            openLocationWindow.Show(LocalizedTexts.values[(int)TEXT_ID.LOCATION_NAME_1 + index].values[(int)Localization.language], MelriRo_Progress.GetStarCount() + "/" + CONST.LOCATION_START_PRICE[index], false, true, true, this, delegate (bool result)
            {
                if (result)
                {
                    BuyUnlock();
                }
            }
            );
    }
    #region BuyMethods

    /// <summary>
    /// Spends PRICE_SPEC[8] coins, then unlocks the next location and plays its opening animation.
    /// Returns false without unlocking when coins run short.
    /// </summary>
    bool _BuyUnlock()
    {
        int price = CONST.PRICE_SPEC[8];

        if (Upgrade.SpendCoins(price))
        {
            OpenLocation(Upgrade.UnlockNextLocation(true), true);

            return true;
        }
        return false;
    }

    void BuyUnlock()
    {
        if (!_BuyUnlock())
        {
            // Offers a coin pack, and after a successful purchase retries _BuyUnlock.
            BuyPlantOrPowerup(CONST.PRICE_SPEC[8], _BuyUnlock);
        }
    }

    #endregion

    void BuyPlantOrPowerup(int price, Func<bool> buyFunc)
    {
        // Picks the first pack index from 0 to 4 whose PRICE_COINS covers the shortfall, and
        // returns silently if none does. For example, with a shortfall of 150 and packs of 100 and
        // 500, index 1 is chosen.
        int delta = price - Upgrade.GetCoins();

        int i;
        for (i = 0; i <= 4; i++)
        {
            if (delta <= CONST.PRICE_COINS[i])
            {
                break;
            }
            else if (i == 4)
            {
                return;
            }
        }

        // The message template is split on newlines into four parts, with the shortfall and the
        // pack size inserted between them.
        string[] notEnoughTexts = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_TEXT).Split('\n');

        waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION), notEnoughTexts[0] + delta + notEnoughTexts[1] + "\n" + notEnoughTexts[2] + CONST.PRICE_COINS[i] + notEnoughTexts[3], false, true, true, this, delegate (bool ok)
        {
            if (ok)
            {
                Action<bool, int> action = delegate (bool success, int value1)
                {
                    if (success)
                    {
                        waitMenu.SetActive(false);
                        // The bought pack is item (MelriRo_ITEM)i. On success its coins are added
                        // and buyFunc retries the original purchase.
                        int value = CONST.PRICE_COINS[value1];
                        Upgrade.AddCoins(value);
                        buyFunc();
                    }
                    else
                    {
                        waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, this, delegate(bool a) {
                            waitMenu.SetActive(false);
                        });
                    }
                };

                waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this, null);
                waitMenu.BuyItem((MelriRo_ITEM)i, action);
            }
        }
        );
    }

    #endregion Events

    public override void Start()
    {
        base.Start();
        // The current values are applied before subscribing so the badge and avatars are correct
        // from the start.
        OnChangeCoins(Upgrade.GetCoins());
        Upgrade.onChangeCoins += OnChangeCoins;

        RequestsServer.Instance.onChangeState += OnFBChangeState;
        OnFBChangeState(RequestsServer.Instance.state);
    }

    protected void OnChangeCoins(int value)
    {
        // The badge counts the spec and plant items the coin total enables, and is hidden at zero.
        int count = Upgrade.GetShopEnabledSpecCount(value) + Upgrade.GetShopEnabledPlantCount(value);
        shopCount.transform.parent.gameObject.SetActive(count > 0);
        shopCount.text = count.ToString();
    }

    private void OnFBChangeState(RequestsServer.STATE state)
    {
        RequestsServer.ScoreItem[] places = RequestsServer.Instance.GetPlaces();
        // The pool grows by cloning friendAvatars[0] until it matches the number of places, and it
        // never shrinks. The clone needs the array to be non-empty.
        if (friendAvatars.Length < places.Length)
        {
            List<FriendAvatar> avatars = new List<FriendAvatar>(friendAvatars);
            int missingCount = places.Length - friendAvatars.Length;
            for (int i = 0; i < missingCount; i++)
            {
                FriendAvatar t = Instantiate<FriendAvatar>(friendAvatars[0]);
                t.rectTransform.parent = friendAvatars[0].rectTransform.parent;
                t.rectTransform.localScale = friendAvatars[0].rectTransform.localScale;
                t.rectTransform.position = friendAvatars[0].rectTransform.position;
                avatars.Add(t);
            }
            friendAvatars = avatars.ToArray();
        }

        #region SiblingIndexation

        // Puts the avatars in reverse order so earlier ones draw on top; each run gives the same
        // order.
        for (int i = 0; i < friendAvatars.Length; i++)
        {
            friendAvatars[i].rectTransform.SetAsFirstSibling();
        }

        #endregion

        Dictionary<int, int> markersOnLevel = new Dictionary<int, int>();
        for (int i = 0; i < friendAvatars.Length; i++)
        {
            if (i < places.Length)
            {
                if (markersOnLevel.ContainsKey(places[i].place))
                {
                    markersOnLevel[places[i].place]++;
                }
                else
                {
                    // A friend on the player's current level starts at 1, so it shares space with
                    // the player's avatar. For example, at the player's level the markers get 1
                    // and 2 and the third is hidden. At another level they get 0, 1 and 2 and the
                    // fourth is hidden.
                    markersOnLevel.Add(places[i].place, (GameLogic.locationNumber * CONST.LEVELS_IN_LOCATION + GameLogic.levelNumber) == places[i].place ? 1 : 0);
                }

                if (markersOnLevel[places[i].place] >= 3)
                {
                    friendAvatars[i].gameObject.SetActive(false);
                    continue;
                }

                friendAvatars[i].gameObject.SetActive(true);
                friendAvatars[i].image.texture = places[i].avatar;
                friendAvatars[i].rectTransform.anchorMin = friendAvatars[i].rectTransform.anchorMax = buttons[places[i].place].GetComponent<RectTransform>().anchorMax;
                friendAvatars[i].rectTransform.anchoredPosition = Vector2.zero;
                // Each stacked marker is shifted 0.1 world units diagonally, and only the marker
                // with count 0 shows its arrow.
                friendAvatars[i].rectTransform.position += new Vector3(1, 1, 0) * markersOnLevel[places[i].place] * 0.1f;
                friendAvatars[i].arrow.SetActive(markersOnLevel[places[i].place] == 0);
            }
            else
            {
                friendAvatars[i].gameObject.SetActive(false);
            }
        }
        myAvatar.texture = RequestsServer.Instance.GetPlayerAvatar();
    }
}
