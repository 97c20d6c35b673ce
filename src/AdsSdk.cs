/*
 * Keeps one persistent Unity object that requests and shows fullscreen ads through a bridge, and
 * reports each request's result to the caller's Action<bool>. Awake sets the static Instance.
 * Start wires the bridge's fullscreen events to handlers that share the static _loading, _loaded
 * and _callback flags. ShowFullScreen either shows an ad that is already loaded, or starts a load
 * and leaves the callback waiting until a load, error or no-ad event answers it. Unless forced, a
 * show is allowed only once UtcNow passes MoPubAd._dt, which is then pushed three minutes ahead.
 */
using System;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs {
	public bool WasCallToActionClicked { get; set;}
	public bool IsCompletedView  { get; set;}
	public double TimeWatched    { get; set;}
	public double TotalDuration  { get; set;}
}

public class AdsSdk : MonoBehaviour
{
	/// <summary>
	/// Each ShowFullScreen call overwrites this, and the loaded handler reads it for the request
	/// that is still waiting.
	/// </summary>
	private static bool _force = true;

	static AdsSdk _instance;

	public static AdsSdk Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// An object is kept as Instance only when none exists yet and a place id is set; otherwise it
	/// is destroyed at once, and while Instance is null every request is answered false.
	/// </summary>
	void Awake()
	{
		if (_instance == null && !string.IsNullOrEmpty(MelriRo_Platform.moneytappId))
		{
			DontDestroyOnLoad(gameObject);

			_instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		// Runs both from the bridge event and from the Update poll; the _loading check drops the
		// second arrival, so one load answers at most once. If a request waits, it either gets
		// true and the ad is shown, or gets false and the ad stays loaded for later.
		Instance.sdk.Fullscreen_OnBannerLoaded = () => {
			if (!_loading)
				return;

			UnityEngine.Debug.Log("AdsSdk >> OnBannerLoaded");

			_loading = false;
			_loaded = true;

			// With no request waiting, the ad just stays loaded for the next ShowFullScreen call.
			if (_callback != null)
			{
				if (_force || System.DateTime.UtcNow > MoPubAd._dt)
				{
					if (!_force)
						MoPubAd._dt = System.DateTime.UtcNow.AddMinutes(3);
					Instance.sdk.ShowFullscreen();

					_loaded = false;

					_callback(true);
					_callback = null;
				}
				else
				{
					_callback(false);
					_callback = null;
				}
			}
		};

		// A waiting request gets false and a fresh load starts; with none waiting, nothing reloads
		// until the next ShowFullScreen.
		Instance.sdk.Fullscreen_OnBannerLoadError = () => {
			UnityEngine.Debug.Log("AdsSdk >> OnBannerLoadError");

			_loading = false;
			_loaded = false;

			if (_callback != null) {
				_callback(false);
				_callback = null;
			
				_loading = true;

				UnityEngine.Debug.Log("AdsSdk >> LoadFullscreen");
				Instance.sdk.LoadFullscreen();
			}
		};

		// Behaves the same as the load-error handler.
		Instance.sdk.Fullscreen_OnBannerNoAd = () => {
			UnityEngine.Debug.Log("AdsSdk >> OnBannerNoAd");

			_loading = false;
			_loaded = false;

			if (_callback != null) {
				_callback(false);
				_callback = null;
			
				_loading = true;
			
				UnityEngine.Debug.Log("AdsSdk >> LoadFullscreen");
				Instance.sdk.LoadFullscreen();
			}
		};

		// Click and close both start preloading the next ad, so a later request may find one
		// already loaded.
		Instance.sdk.Fullscreen_OnBannerClick = () => {
			UnityEngine.Debug.Log("AdsSdk >> OnBannerClick");

			_loading = true;

			UnityEngine.Debug.Log("AdsSdk >> LoadFullscreen");
			Instance.sdk.LoadFullscreen();
		};

		Instance.sdk.Fullscreen_OnBannerClose = () => {
			UnityEngine.Debug.Log("AdsSdk >> OnBannerClose");

			_loading = true;

			UnityEngine.Debug.Log("AdsSdk >> LoadFullscreen");
			Instance.sdk.LoadFullscreen();
		};

		UnityEngine.Debug.Log("AdsSdk >> added callbacks");
	}


	/// <summary>
	/// The bridge is created on first access, which is the first use in Start.
	/// </summary>
	public AdsSdkBridge sdk
	{
		get {
			if (sdkBridge == null) {
				sdkBridge = CreateSdkBridge();
			}
			return sdkBridge;
		}
	}

	AdsSdkBridge CreateSdkBridge()
	{
		UnityEngine.Debug.Log("AdsSdk >> CreateSdkBridge");

		AdsSdkBridge result = null;
		if (result != null) {
			return result;
		}
		result = new AdsSdkBridgeAndroid();
		result.defaultFullscreenPlaceId = MelriRo_Platform.moneytappId;
		if (result == null) {
			result = new AdsSdkBridge();
		}

		result.gameObject = gameObject;

		return result;
	}

	void OnApplicationPause(bool pause)
	{
		if (sdkBridge != null) {
			sdkBridge.OnApplicationPause(pause);
		}
	}

	void OnApplicationFocus(bool focus)
	{
		if (sdkBridge != null) {
			sdkBridge.OnApplicationFocus(focus);
		}
	}

	void OnApplicationQuit()
	{
		if (sdkBridge != null) {
			sdkBridge.OnApplicationQuit();
		}
	}

	void OnDestroy()
	{
		if (sdkBridge != null) {
			sdkBridge.OnDestroy();
		}

		if (_instance == this)
			_instance = null;
	}

	/// <summary>
	/// Drains the bridge's main-thread queue, then polls readiness: if the bridge reports a ready
	/// ad while a load is pending, the loaded handler is run directly.
	/// </summary>
	void Update()
	{
		if (sdkBridge != null) {
			sdkBridge.Update();


			if (Instance.sdk.FullscreenIsReady() && _loading) {
				UnityEngine.Debug.Log("AdsSdk >> Magic");
				Instance.sdk.Fullscreen_OnBannerLoaded();
			}
		}
	}

	void ExecuteMessage(string message)
	{
		Debug.Log("ExecuteMessage. " + message);
		if (sdkBridge != null) {
			sdkBridge.OnMessage(message);
		}
	}

	/// <summary>
	/// Example: with an ad loaded and UtcNow past MoPubAd._dt, a call with force false shows the
	/// ad, sets the time three minutes ahead and answers true. A second call one minute later
	/// answers false and leaves the ad loaded. With nothing loaded, the callback waits, and a load
	/// starts unless one is already running.
	/// </summary>
	public static void ShowFullScreen(Action<bool> callback, bool force = false)
	{
		UnityEngine.Debug.Log("AdsSdk >> ShowFullScreen " + (Instance == null || Instance.sdk == null) + " " + (_callback != null) + " " + (Application.platform != RuntimePlatform.Android));

		// Only one request may wait at a time. A second request, any call off Android, or one with
		// no instance (no place id set) gets false at once.
		if (Instance == null || Instance.sdk == null || _callback != null || Application.platform != RuntimePlatform.Android) {
			callback(false);

			return;
		}

		_callback = callback;
		_force = force;

		if (_loaded) {
			if (_force || System.DateTime.UtcNow > MoPubAd._dt)
			{
				if (!_force)
					MoPubAd._dt = System.DateTime.UtcNow.AddMinutes(3);
				UnityEngine.Debug.Log("AdsSdk >> ShowFullscreen");
				Instance.sdk.ShowFullscreen();

				_loaded = false;

				_callback(true);
				_callback = null;
			}
			else
			{
				UnityEngine.Debug.Log("AdsSdk >> Wait");
				_callback(false);
				_callback = null;
			}

		} else {
			// A pending load already covers this request, and its handler will answer it.
			if (!_loading) {
				_loading = true;

				UnityEngine.Debug.Log("AdsSdk >> LoadFullscreen");
	            Instance.sdk.LoadFullscreen();
        	}
		}

		UnityEngine.Debug.Log("AdsSdk >> ShowFullScreen end");
	}

	AdsSdkBridge sdkBridge;

	static bool _loading;
	static bool _loaded;
	static Action<bool> _callback;
}
