// Stand-in for the native ads SDK's banner settings used by AdsSdkBridge: called enum members only.
public enum AdsBannerSize {
	Size320x50,
	Size728x90
}

public enum AdsHorizontalGravity {
	Left,
	Right,
	Center
}
