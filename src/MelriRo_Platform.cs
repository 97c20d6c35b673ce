/// <summary>
/// Build settings of the platform the game is made for: the store (Google Play here), product
/// and achievement id prefix, and the keys of outside services. Keys that this build cannot have
/// are empty, which turns those services off; no server address is set, so purchases are not
/// sent for validation.
/// </summary>
public static class MelriRo_Platform {
	public static PLATFORM current = PLATFORM.AndroidPlayMarket;

	/// <summary>
	/// Start of every product and achievement id, e.g. prefix + ".double".
	/// </summary>
	public static string prefix = "com.example.shelfdefence";

	/// <summary>
	/// Achievements and scores go to the platform's game service (Play Games here).
	/// </summary>
	public static bool isGameCenter = true;

	/// <summary>
	/// The store sells coins and other products.
	/// </summary>
	public static bool isShopCoins = true;

	/// <summary>
	/// Store key used to check purchase signatures; empty means none.
	/// </summary>
	public static string publicKey = string.Empty;

	/// <summary>
	/// Server that validates purchases; empty means purchases are not validated.
	/// </summary>
	public static string validateURL = string.Empty;

	/// <summary>
	/// Placement of the fullscreen ad. AdsSdk stays off while it is empty.
	/// </summary>
	public static string moneytappId = "fullscreen";

	public static string google_accountid = string.Empty;
	public static string flurry_key = string.Empty;
	public static string fbAppId = string.Empty;
	public static string twKey = string.Empty;
	public static string twSecret = string.Empty;

	/// <summary>
	/// Store page opened by the rate-us prompt; the prompt stays off while it is empty.
	/// </summary>
	public static string review_link = "market://details?id=com.example.shelfdefence";

	/// <summary>
	/// 1-based level numbers after which the rate-us prompt is offered, in increasing order.
	/// </summary>
	public static int[] review_level_numbers = { 5, 12, 25 };
}
