// Stand-in for the Facebook Android plug-in (FacebookAndroid): called members only; never signed in, logout logs.
using UnityEngine;

public class FacebookAndroid {
	public static void logout() {
		Debug.Log("[FacebookAndroid] logout");
	}
}
