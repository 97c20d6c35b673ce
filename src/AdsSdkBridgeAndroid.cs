/*
 * Android form of the bridge. The constructor registers handlers for thirteen native listener
 * names (five fullscreen, four top and four bottom), and each one forwards to the matching Action
 * field through RunOnMainThread. Each delegate reads its field when it fires, not when it is
 * registered, so handlers assigned after construction, as AdsSdk.Start does, are still used.
 * OnDestroy and Dispose both call DestroyApi.
 */
using System;
using UnityEngine;

public class AdsSdkBridgeAndroid : AdsSdkBridge, IDisposable {
	public AdsSdkBridgeAndroid() {
		CreateApi();
	}

	public void Dispose() {
		DestroyApi();
	}

	/// <summary>
	/// Runs the base first, then DestroyApi, the same teardown Dispose uses.
	/// </summary>
	public override void OnDestroy() {
		base.OnDestroy();
		DestroyApi();
	}

	protected void CreateApi() {
		// Queuing defers the handler to the next bridge Update on Unity's main thread, which is
		// where AdsSdk's handlers change its static flags.
		AssignEvent("setFullscreenBannerViewListener_onBannerLoaded", delegate() { RunOnMainThread(Fullscreen_OnBannerLoaded); });
		AssignEvent("setFullscreenBannerViewListener_onBannerLoadError", delegate() { RunOnMainThread(Fullscreen_OnBannerLoadError); });
		AssignEvent("setFullscreenBannerViewListener_onBannerNoAd", delegate() { RunOnMainThread(Fullscreen_OnBannerNoAd); });
		AssignEvent("setFullscreenBannerViewListener_onBannerClick", delegate() { RunOnMainThread(Fullscreen_OnBannerClick); });
		AssignEvent("setFullscreenBannerViewListener_onBannerClose", delegate() { RunOnMainThread(Fullscreen_OnBannerClose); });

		AssignEvent("setTopBannerViewListener_onBannerLoaded", delegate() { RunOnMainThread(Top_OnBannerLoaded); });
		AssignEvent("setTopBannerViewListener_onBannerLoadError", delegate() { RunOnMainThread(Top_OnBannerLoadError); });
		AssignEvent("setTopBannerViewListener_onBannerNoAd", delegate() { RunOnMainThread(Top_OnBannerNoAd); });
		AssignEvent("setTopBannerViewListener_onBannerClick", delegate() { RunOnMainThread(Top_OnBannerClick); });

		AssignEvent("setBottomBannerViewListener_onBannerLoaded", delegate() { RunOnMainThread(Bottom_OnBannerLoaded); });
		AssignEvent("setBottomBannerViewListener_onBannerLoadError", delegate() { RunOnMainThread(Bottom_OnBannerLoadError); });
		AssignEvent("setBottomBannerViewListener_onBannerNoAd", delegate() { RunOnMainThread(Bottom_OnBannerNoAd); });
		AssignEvent("setBottomBannerViewListener_onBannerClick", delegate() { RunOnMainThread(Bottom_OnBannerClick); });
	}

	protected void DestroyApi() {
	}
		
	protected AndroidJavaObject GetCurrentActivity() {
		return null;
	}

	protected void AssignEvent (string setter, Action listener) {
	}

	public override void Init(string server, bool debug) {
	}

	public override void LoadFullscreen(string placeId) {
	}

	public override void ShowFullscreen() {
	}

	public override bool FullscreenIsReady() {
		return false;
	}

	/// <summary>
	/// Maps a size to its width as text, so Size320x50 gives "320"; any other value gives null.
	/// </summary>
	protected string BannerSizeAsString(AdsBannerSize bannerSize) {
		switch (bannerSize) {
			case AdsBannerSize.Size320x50:
				return "320";
			case AdsBannerSize.Size728x90:
				return "728";
		}

		return null;
	}

	/// <summary>
	/// Maps gravity to a lowercase name; any unlisted value gives null.
	/// </summary>
	protected string HorizontalGravityAsString(AdsHorizontalGravity gravity) {
		switch (gravity) {
		case AdsHorizontalGravity.Left:
			return "left";
		case AdsHorizontalGravity.Right:
			return "right";
		case AdsHorizontalGravity.Center:
			return "center";
		}
		
		return null;
	}

	public override void ShowTopBanner(string placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {
	}

	public override void HideTopBanner() {
	}

	public override void ShowBottomBanner(string placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {
	}

	public override void HideBottomBanner() {
	}

	/// <summary>
	/// The focus, pause and quit overrides only log the new state.
	/// </summary>
	public override void OnApplicationFocus(bool focus) {
		Debug.Log("AdsSdkBridgeAndroid.OnApplicationFocus " + focus);
	}

	public override void OnApplicationPause(bool pause) {
		Debug.Log("AdsSdkBridgeAndroid.OnApplicationPause " + pause);
	}

	public override void OnApplicationQuit() {
		Debug.Log("AdsSdkBridgeAndroid.OnApplicationQuit");
	}
}
