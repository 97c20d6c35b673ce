/*
 * Drives the main menu. On start it shows the bottom banner, syncs the sound toggle and the shop
 * badge with the coin count, and follows the RequestsServer state to show the avatar and enable
 * the login button. Handlers open submenus with this menu as their back target. Events hooked in
 * Awake and Start are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class MainMenu : BaseMenu {
	public BaseMenu loadingMenu;
	public LevelSelectMenu levelSelectMenu;
	public Toggle toggleSoundButton;
	public BaseMenu infoMenu;
	public AchievementsMenu achievementsMenu;
	public ShopMenu shopMenu;
	public ExitMenu exitMenu;
	public GameObject exitButton;
	public GameObject moreGameButton;
	public Text shopCount;
	public WaitMenu waitMenu;
	public RawImage avatar;
	public ButtonOnlyLeft fbButton;
	public GameObject[] socialIcons;

	public BannerWaiting bannerWaiting;


	// Use this for initialization
	void Start () {
        X.Debug.Log("ShowBanner");
		CytarenSdk.Instance.ShowBannerBottom();
		toggleSoundButton.isOn = SoundMusic.isOnSound;
		OnChangeCoins(Upgrade.GetCoins());
		Upgrade.onChangeCoins += OnChangeCoins;
		
		RequestsServer.Instance.onChangeState += OnFBChangeState;
		OnFBChangeState(Singleton<RequestsServer>.Instance.state);
        // socialIcons needs at least three entries: the first is hidden, and one of the other two
        // is hidden depending on the platform.
        socialIcons[0].SetActive(false);
        if(MelriRo_Platform.current==PLATFORM.AndroidAlternative){
            socialIcons[2].SetActive(false);
        }else{
            socialIcons[1].SetActive(false);
        }
	}
		
	public void Play() {
		// The choice runs as a callback from bannerWaiting.Show. A player without the was_intro
		// flag and with no points at (0, 0) is sent to the intro scene with level and location set
		// to -1; anyone else gets a start ad and the level select.
		bannerWaiting.Show(() => {
			if (PlayerPrefs.GetInt("was_intro", 0) != 1 && MelriRo_Progress.GetLevelPoints(0, 0) <= 0) {
				GameLogic.SetLevelLocationNumber(-1, -1);
				loadingMenu.Open();
				Application.LoadLevelAsync("02_back_3");
			}
			else {
				PAI_ADV.ShowAdv(PAI_ADV.Adv_Type.Start);
				levelSelectMenu.OpenWithBack(this);
			}
		});
	}

	public void ToggleSound(bool value) {
		if (value != SoundMusic.isOnSound) {
			SoundMusic.isOnSound = value;
		}
	}

	public void OpenInfo() {
		CytarenSdk.Instance.CloseBanner();
		CytarenSdk.Instance.ShowYinSiContents();
	}

	public void OpenMoreGame() {
		CytarenSdk.JumpLeisureSubject();
	}

	public void OpenSocial() {
		achievementsMenu.OpenWithBack(this);
       
            X.Debug.Log("CloseBanner");
            CytarenSdk.Instance.CloseBanner();
	}

	public void OpenShop() {
		shopMenu.OpenWithBack(this);
        
            X.Debug.Log("CloseBanner");
            CytarenSdk.Instance.CloseBanner();
			CytarenSdk.Instance.ShowBigNativeBottom();
	}

	public void ExitPrompt() {
		// With IsNoAds the game's own exit menu opens; otherwise quitting is handed to the SDK.
		if (CytarenSdk.IsNoAds) {
			exitMenu.OpenWithBack(this);
		} else {
			CytarenSdk.Instance.OnQuitGame();
		}
	}

	public override void ClickBackButton() {
		ExitPrompt();
	}

	public void OnDestroy() {
		Upgrade.onChangeCoins -= OnChangeCoins;
		EtceteraAndroidManager.promptFinishedWithTextEvent -= PromptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent -= PromptCancelledEvent;
		if (Singleton<RequestsServer>.Instance != null) {
			RequestsServer.Instance.onChangeState -= OnFBChangeState;
		}
	}

	protected void OnChangeCoins(int value) {
		// The badge counts specs and plants enabled at this coin value, and its parent is hidden
		// when the count is zero.
		var count = Upgrade.GetShopEnabledSpecCount(value) + Upgrade.GetShopEnabledPlantCount(value);
		shopCount.transform.parent.gameObject.SetActive(count > 0);
		shopCount.text = count.ToString();
	}

	public void EnterPromoCode() {
		// The wait menu stays up behind the native prompt, and the prompt's result arrives through
		// the EtceteraAndroidManager events hooked in Awake.
		waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this);
		EtceteraAndroid.showAlertPrompt("Outgiving of goodies.", "Enter the password!", "Look for the passwords in social networks.", string.Empty, "OK", "Cancel");
	}

	private void PromptFinishedWithTextEvent(string code) {
		// A cancel arrives here as an empty string, so cancel and empty input both show the same
		// error.
		if (string.IsNullOrEmpty(code)) {
			ReedemError("Didn't you forget to enter something?");
			return;
		}

	}

	System.Collections.IEnumerator WaitForRequest(WWW www, System.Action<WWW> callback) {
		yield return www;
		callback.Invoke(www);
	}

	private void ReedemError(string error) {
		Debug.Log(AMAlerts.Show("Outgiving of goodies.", error, new string[] { string.Empty, "OK" }, button => {
			waitMenu.SetActive(false);
		}));
	}

	private void PromptCancelledEvent() {
		PromptFinishedWithTextEvent(string.Empty);
	}

	public override void Awake() {
		base.Awake();
		// The more-games button is shown only for the OPPO ad SDK.
		moreGameButton.SetActive(CytarenSdk.Instance.CurrentSdkType == AdSdkType.OPPO);
		exitButton.SetActive(true);

		EtceteraAndroidManager.promptFinishedWithTextEvent += PromptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent += PromptCancelledEvent;
	}

	private void OnFBChangeState(RequestsServer.STATE state) {
		Debug.Log("OnFBChangeState " + state);
		// The login button is disabled only while CONNECTING, and the avatar is shown only while
		// ONLINE.
		switch (state) {
			case RequestsServer.STATE.ONLINE:
				avatar.gameObject.SetActive(true);
				avatar.texture = RequestsServer.Instance.GetPlayerAvatar();
                fbButton.interactable = true;
				break;

			case RequestsServer.STATE.CONNECTING:
				avatar.gameObject.SetActive(false);
				fbButton.interactable = false;
				break;

			case RequestsServer.STATE.OFFLINE:
				avatar.gameObject.SetActive(false);
				fbButton.interactable = true;
				break;
		}
	}

	public void FacebookLoginLogout() {
		// When offline with no network, a failure notice is shown over the active popup or, if
		// there is none, over the active menu, and the toggle is skipped.
		if (RequestsServer.Instance.state == RequestsServer.STATE.OFFLINE && Application.internetReachability == NetworkReachability.NotReachable) {
			MenuController.GetMenu<ShopMenu>().waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, activePopupMenu == null ? activeMenu : activePopupMenu, result => {

			});
			return;
		}

		RequestsServer.Instance.Toggle();
	}
}
