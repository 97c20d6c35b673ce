// Stand-in for the X logging SDK (X.Debug): called members only; prints through UnityEngine.Debug.
namespace X {
	public static class Debug {
		public static void Log(object message) {
			UnityEngine.Debug.Log("[X] " + message);
		}
	}
}
