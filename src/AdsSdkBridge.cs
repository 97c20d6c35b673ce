/*
 * Defines the default ad bridge: virtual methods that do nothing and report no ad ready, public
 * Action fields for fullscreen, top and bottom banner events, and overloads that fill in default
 * place ids and Center gravity before calling the virtual form. Subclasses queue event callbacks
 * with RunOnMainThread, from any thread. The owner must call Update each frame to run them on its
 * own thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsSdkBridge {
	/// <summary>
	/// The owner sets these after construction, and they are read only when an event fires; a null
	/// one is queued and then skipped.
	/// </summary>
	public Action Fullscreen_OnBannerLoaded;
	public Action Fullscreen_OnBannerLoadError;
	public Action Fullscreen_OnBannerNoAd;
	public Action Fullscreen_OnBannerClick;
	public Action Fullscreen_OnBannerClose;

	public Action Top_OnBannerLoaded;
	public Action Top_OnBannerLoadError;
	public Action Top_OnBannerNoAd;
	public Action Top_OnBannerClick;

	public Action Bottom_OnBannerLoaded;
	public Action Bottom_OnBannerLoadError;
	public Action Bottom_OnBannerNoAd;
	public Action Bottom_OnBannerClick;

	/// <summary>
	/// The parameterless LoadFullscreen and banner overloads pass these; AdsSdk fills only the
	/// fullscreen one.
	/// </summary>
	public string defaultFullscreenPlaceId;
	public string defaultTopPlaceId;
	public string defaultBottomPlaceId;
	public string defaultServer;
	public bool defaultDebug;

	public GameObject gameObject;

	/// <summary>
	/// Guarded by a lock on the list itself, because native callbacks may add to it from another
	/// thread.
	/// </summary>
	protected List<Action> actionsForMainThread = new List<Action>();

	public virtual void Init(string server, bool debug) {
	}

	public void Init() {
		Init(defaultServer, defaultDebug);
	}

	public virtual void LoadFullscreen(string placeId) {
	}

	public void LoadFullscreen() {
		LoadFullscreen(defaultFullscreenPlaceId);
	}

	public virtual void ShowFullscreen() {
	}

	public virtual bool FullscreenIsReady() {
		return false;
	}

	public virtual void ShowTopBanner(string placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {
	}

	public void ShowTopBanner(AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {
		ShowTopBanner(defaultTopPlaceId, bannerSize, horizontalGravity, update);
	}

	public void ShowTopBannerWithSize(string placeId, AdsBannerSize bannerSize, bool update) {
		ShowTopBanner(placeId, bannerSize, AdsHorizontalGravity.Center, update);
	}

	public void ShowTopBannerWithSize(AdsBannerSize bannerSize, bool update) {
		ShowTopBannerWithSize(defaultTopPlaceId, bannerSize, update);
	}

	public virtual void HideTopBanner() {
	}

	public virtual void ShowBottomBanner(string placeId, AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {
	}

	public void ShowBottomBanner(AdsBannerSize bannerSize, AdsHorizontalGravity horizontalGravity, bool update) {
		ShowBottomBanner(defaultBottomPlaceId, bannerSize, horizontalGravity, update);
	}

	public void ShowBottomBannerWithSize(string placeId, AdsBannerSize bannerSize, bool update) {
		ShowBottomBanner(placeId, bannerSize, AdsHorizontalGravity.Center, update);
	}

	public void ShowBottomBannerWithSize(AdsBannerSize bannerSize, bool update) {
		ShowBottomBannerWithSize(defaultBottomPlaceId, bannerSize, update);
	}

	public virtual void HideBottomBanner() {
	}

	public virtual void OnApplicationFocus(bool focus) {
	}

	public virtual void OnApplicationPause(bool pause) {
	}

	public virtual void OnApplicationQuit() {
	}

	public virtual void OnDestroy() {
	}

	/// <summary>
	/// Only appends; nothing runs until the next Update.
	/// </summary>
	protected void RunOnMainThread(Action action) {
		lock (actionsForMainThread) {
			actionsForMainThread.Add(action);
		}
	}

	/// <summary>
	/// Copies and clears the queue under the lock, then runs the copy outside it. An action that
	/// queues another therefore has it run on the next Update, instead of changing the list being
	/// iterated.
	/// </summary>
	public void Update() {
		List<Action> actions = null;
		lock (actionsForMainThread) {
			actions = new List<Action>(actionsForMainThread);
			actionsForMainThread.Clear();
		}

		if (actions != null) {
			foreach (var action in actions) {
				if (action != null) {
					action();
				}
			}
		}
	}

	public virtual void OnMessage(string message) {
	}
}
