/*
 * Routes game ad events to ad calls by type and pays 100 coins when a rewarded Vungle video ends.
 * Start initializes Vungle and hooks VungleEnd. The free-coins events set NeeD_Reward, which
 * ShowAdv clears for every other event, so only those events pay out.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class PAI_ADV : MonoBehaviour {
	
	static float TimerCB=-1000;
	static float TimerCB_res=-1000;
	public static bool NoCBOnResume;
	static float TimerThrsold=180;

	public static int TypeOfAdv=0;

	
	static string zoneId="zhVideo";
    public static WaitMenu _waitmenu;
    public static bool NeeD_Reward=false;
	public enum Adv_Type {None, Start, Restartlevel,First_Start,Restore,FreeCoins_shop,FreeCoins_Game,Faillevel,Fail_buy};

	public static string getDeviceID()
	{
		return generateDeviceUniqueIdentifier(false);
	}

	public static void VungleEnd(){
		if(NeeD_Reward){
			GetRewardCoins();
		}
	}

	public static void GetRewardCoins(){
		Upgrade.AddCoins(100);
		Debug.Log("End Video");
		// Coins are added before this check, so the reward is granted even when no wait menu is
		// assigned; only the notice is skipped.
		if(_waitmenu){
			_waitmenu.Show(LocalizedTexts.GetValue(TEXT_ID.SUCCESS_HEADER), LocalizedTexts.GetValue(TEXT_ID.GOT_COINS), false, true, false, null, r => {
				_waitmenu.SetActive(false);
			});
		}else
		{
			Debug.Log("No wait menu");
		}
	}

	static void ShowCB(){
		if(Time.realtimeSinceStartup- TimerCB > TimerThrsold){
		}else{
			Debug.Log("NoTimer");
		}
	}

	static void ShowVungle(){
		
		if(Vungle.isAdvertAvailable())
		{
			// NoCBOnResume is raised only when a Vungle ad is available and about to play.
			NoCBOnResume=true;
			Vungle.playAd (false, getDeviceID());
		}
		else
		{
			Debug.Log("No Vungle");
		}
	}


	static void ShowUNItyADS()
	{
	}


	void Start(){
        
		Debug.Log("Vungle init");
		Vungle.init ("YOUR_VUNGLE_APP_ID", "vungleTest", "vungleTest");
		// Static handler on a static event: it stays subscribed after this object is gone, so it is
		// taken off first and each load leaves it subscribed once.
		Vungle.onAdEndedEvent -= VungleEnd;
		Vungle.onAdEndedEvent += VungleEnd;

	}

	public static void ShowAdv(Adv_Type advevent) {
        Debug.Log("Show adv " + advevent);
		NeeD_Reward=false;
		switch(advevent){
			case Adv_Type.Start:
				ShowCB(); break;
			case Adv_Type.Restartlevel:
				ShowCB(); break;
			case Adv_Type.First_Start:
				ShowCB(); break;
			case Adv_Type.Restore:
				// Restore uses a 30 second spacing, while the other interstitial events go through
				// ShowCB with the 180 second TimerThrsold.
				if(Time.realtimeSinceStartup - TimerCB_res > 30){
				}else{
					Debug.Log("NoTimer1");
				};
				break;
			// TypeOfAdv alternates the two rewarded paths. The first request (count 1, odd) goes
			// to ShowUNItyADS and the second (count 2) goes to Vungle.
			case Adv_Type.FreeCoins_shop: TypeOfAdv++;NeeD_Reward=true;if(TypeOfAdv % 2==0) ShowVungle();else ShowUNItyADS(); break;
		    case Adv_Type.FreeCoins_Game: 
                    TypeOfAdv++;
                     NeeD_Reward = true;
                     if (TypeOfAdv % 2 == 0) ShowVungle(); else ShowUNItyADS();
                break;
			case Adv_Type.Faillevel: ShowUNItyADS(); break;
			case Adv_Type.Fail_buy:  ShowUNItyADS(); break;
		}
	}

	private static string getMd5Hash( string input ){
        if (input == string.Empty) {
            return string.Empty;
        }

		var md5 = new MD5CryptoServiceProvider();
		// Each of the 16 hash bytes becomes two lowercase hex digits, giving a 32-character
		// string.
		var hash = md5.ComputeHash(Encoding.Default.GetBytes(input));
		var builder = new StringBuilder();
		for (int i = 0; i < hash.Length; i++) {
			builder.Append(hash[i].ToString("x2"));
		}
		return builder.ToString();
	}

	private static string generateDeviceUniqueIdentifier( bool oldBehavior )
	{
		
		string identifier = string.Empty;
        return string.Empty;
	}
}
