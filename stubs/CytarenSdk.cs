// Stand-in for the Cytaren ad SDK (banners, native ads, privacy page, quit dialog): called members only; logs what it is asked, and its quit quits the application.
using UnityEngine;

public enum AdSdkType {
	OPPO
}

public class CytarenSdk {
	private static CytarenSdk _instance;

	public static bool IsNoAds = false;

	public static CytarenSdk Instance {
		get {
			if (_instance == null) {
				_instance = new CytarenSdk();
			}
			return _instance;
		}
	}

	public AdSdkType CurrentSdkType {
		get { return AdSdkType.OPPO; }
	}

	public void ShowBannerBottom() {
		Debug.Log("[CytarenSdk] ShowBannerBottom");
	}

	public void CloseBanner() {
		Debug.Log("[CytarenSdk] CloseBanner");
	}

	public void ShowBigNativeBottom() {
		Debug.Log("[CytarenSdk] ShowBigNativeBottom");
	}

	public void CloseBigNative() {
		Debug.Log("[CytarenSdk] CloseBigNative");
	}

	public void LoadBigNativeNormal() {
		Debug.Log("[CytarenSdk] LoadBigNativeNormal");
	}

	public void ShowYinSiContents() {
		Debug.Log("[CytarenSdk] ShowYinSiContents");
	}

	public void OnQuitGame() {
		Debug.Log("[CytarenSdk] OnQuitGame");
		Application.Quit();
	}

	public static void JumpLeisureSubject() {
		Debug.Log("[CytarenSdk] JumpLeisureSubject");
	}
}
