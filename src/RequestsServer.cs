/*
 * Singleton for the game's online side: leaderboard lists built from per-user score data, purchase
 * checks against a validation URL, analytics sessions, local notifications, and social login and
 * posting. Unity lifecycle calls drive it. Start and resuming from pause start sessions and cancel
 * notifications, while pausing and quitting end sessions and schedule new ones. Notification ids
 * are kept in PlayerPrefs so they survive a restart. Score methods treat the first entry of
 * _userDatas as the player. Twitter posting and the follow check share two pending-callback slots,
 * so only one runs at a time, and TwitterWallPostResult clears both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class RequestsServer : Singleton<RequestsServer>
{
	private class RequestData
	{
		public long fbid;

		public List<long> friends;

		public Dictionary<string, int> scores;
	}

	private class RequestInviteData
	{
		public long fbid;

		public List<long> invites;
	}

	public class ScoreItem
	{
		public int place;

		public string name;

		public int score;

		public Texture avatar;
	}

	public class UserData
	{
		public string name;

		public int[,] scores;

		public Texture2D avatar;
	}

	public enum STATE
	{
		ONLINE,
		CONNECTING,
		OFFLINE
	}

	/// <summary>
	/// Last value given to the state setter; CallCallback passes it to listeners.
	/// </summary>
	private STATE _state = STATE.OFFLINE;

	private string url;

	public Texture2D defaultAvatar;

	/// <summary>
	/// Once GetScores sets this, it does not build the score request again.
	/// </summary>
	private bool _isGetting;

	/// <summary>
	/// Keyed by user id. GetPlaces, GetScores, GetPlayerAvatar and the invite handler treat the
	/// first enumerated entry as the player.
	/// </summary>
	private Dictionary<long, UserData> _userDatas;

	public Action<STATE> onChangeState;

	/// <summary>
	/// Pending like-check callback. While it is set, another CheckLike is refused, and Logout
	/// answers it with false.
	/// </summary>
	private Action<bool> _faceBookLikeCallback;

	private string _fbMessage;

	private string _fbImage;

	private string _fbLink;

	private Action<bool> _faceBookWallPostCallback;

	/// <summary>
	/// _twitterInit runs once; later requests go straight to _twitterLogin.
	/// </summary>
	private bool _twWasInit;

	private string _twMsg;

	private string _twImage;

	private string _twLink;

	/// <summary>
	/// While this or _followCallback is set, new Twitter post or follow requests are refused.
	/// </summary>
	private Action<bool> _twitterCallback;

	private Action<bool> _followCallback;

	public RequestsServer()
	{
		_userDatas = new Dictionary<long, UserData>();
	}

	public override void Awake()
	{
		base.Awake();
		defaultAvatar = Resources.Load<Texture2D>("Avatar");
	}

	public void Start()
	{
		StartSessions();
		Login(false, true);
	}

	private void GetScores(long meId, List<long> friendIds)
	{
		if (!_isGetting)
		{
			_isGetting = true;
			Dictionary<string, int> levelScores = new Dictionary<string, int>();
			// Covers three locations with LEVELS_IN_LOCATION levels each, keeping only positive
			// scores. Keys use two digits per part: location 1, level 7 gives "01-07".
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < CONST.LEVELS_IN_LOCATION; j++)
				{
					int levelPoints = MelriRo_Progress.GetLevelPoints(i, j);
					if (levelPoints > 0)
					{
						levelScores.Add(i.ToString("00") + "-" + j.ToString("00"), levelPoints);
					}
				}
			}
			RequestData requestData = new RequestData
			{
				fbid = meId,
				friends = friendIds,
				scores = levelScores
			};
		}
	}

	private void InviteFriends(long meId, List<long> friends)
	{
		RequestInviteData requestInviteData = new RequestInviteData
		{
			fbid = meId,
			invites = friends
		};
	}

	/// <summary>
	/// Coroutine that yields until the WWW request finishes, then passes it to the callback whether
	/// or not it failed.
	/// </summary>
	private IEnumerator WaitForRequest(WWW www, Action<WWW> callback)
	{
		yield return www;
		callback(www);
	}

	private void ParseResponse(string data)
	{
		CallCallback();
	}

	private int[,] ParseScores(Dictionary<string, object> scoresDictionary)
	{
		// Rows are locations 0 to 2 and columns are levels; a null dictionary yields all zeros.
		int[,] scores = new int[3, CONST.LEVELS_IN_LOCATION];
		if (scoresDictionary != null)
		{
			foreach (KeyValuePair<string, object> item in scoresDictionary)
			{
				string[] keyParts = item.Key.Split('-');
				// Entries whose key parts don't parse as integers, or whose value is not a boxed
				// long, are skipped.
				if (int.TryParse(keyParts[0], out int location) && int.TryParse(keyParts[1], out int level) && item.Value is long)
				{
					scores[location, level] = (int)(long)item.Value;
				}
			}
		}
		return scores;
	}

	public ScoreItem[] GetPlaces()
	{
		int entryIndex = 0;
		List<ScoreItem> list = new List<ScoreItem>();
		foreach (KeyValuePair<long, UserData> userData in _userDatas)
		{
			UserData value = userData.Value;
			// The first entry, the player, is skipped; each other user contributes one item.
			if (entryIndex++ != 0)
			{
				// Flat index f maps to location f / LEVELS_IN_LOCATION and level f %
				// LEVELS_IN_LOCATION. Scanning down from 89, the first positive score is that
				// user's furthest level, which is stored in place.
				for (int flatLevel = 89; flatLevel >= 0; flatLevel--)
				{
					if (value.scores != null && value.scores[flatLevel / CONST.LEVELS_IN_LOCATION, flatLevel % CONST.LEVELS_IN_LOCATION] > 0)
					{
						list.Add(new ScoreItem
						{
							place = flatLevel,
							name = value.name,
							avatar = value.avatar
						});
						break;
					}
				}
			}
		}
		return list.ToArray();
	}

	public ScoreItem[] GetScores(int locationNumber, int levelNumber)
	{
		List<ScoreItem> list = new List<ScoreItem>();
		if (locationNumber >= 0)
		{
			int entryIndex = 0;
			foreach (KeyValuePair<long, UserData> userData in _userDatas)
			{
				UserData value = userData.Value;
				// Entry 0 takes the player's local progress; the others use their stored table, or
				// 0 when they have none.
				int points = ((entryIndex++ != 0) ? ((value.scores == null) ? 0 : value.scores[locationNumber, levelNumber]) : MelriRo_Progress.GetLevelPoints(locationNumber, levelNumber));
				// The player is always listed, even with 0 points; other users only with positive
				// points.
				if (points > 0 || entryIndex == 1)
				{
					list.Add(new ScoreItem
					{
						name = value.name,
						score = points,
						avatar = value.avatar
					});
				}
			}
		}
		list = list.OrderByDescending((ScoreItem x) => x.score).ToList();
		for (int i = 0; i < list.Count; i++)
		{
			list[i].place = i + 1;
		}
		int playerIndex = -1;
		for (int j = 0; j < list.Count; j++)
		{
			// The player's row is found by comparing avatar references against GetPlayerAvatar.
			if (list[j].avatar == GetPlayerAvatar())
			{
				playerIndex = j;
				break;
			}
		}
		// If the player sorts to index 7, removeCount is 4, and RemoveRange(2, 4) drops indices 2
		// to 5, so the player moves to index 3 right after the top two. Place numbers keep their
		// sorted values. Trimming happens only when playerIndex is 4 or more.
		int removeCount = playerIndex - 3;
		if (playerIndex > 0 && removeCount > 0)
		{
			list.RemoveRange(2, removeCount);
		}
		// Five slots, but at most the first four are filled; the rest stay null.
		ScoreItem[] top = new ScoreItem[5];
		for (int k = 0; k < 4 && k < list.Count; k++)
		{
			top[k] = list[k];
		}
		return top;
	}

	/// <summary>
	/// Posts the purchase JSON and signature, then reports true only for an error-free reply whose
	/// text is exactly SUCCESS; a request error reports false. obj is cast to GooglePurchase. The
	/// method is static, so the coroutine runs on the singleton instance.
	/// </summary>
	public static void ValidatePurchase(object obj, Action<bool> callback)
	{
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("sd", ((GooglePurchase)obj).originalJson);
		wWWForm.AddField("s", ((GooglePurchase)obj).signature);
		WWW www = new WWW(MelriRo_Platform.validateURL, wWWForm);
		Singleton<RequestsServer>.Instance.StartCoroutine(Singleton<RequestsServer>.Instance.WaitForRequest(www, delegate(WWW w)
		{
			if (string.IsNullOrEmpty(w.error))
			{
				callback(w.text == "SUCCESS");
			}
			else
			{
				callback(obj: false);
			}
		}));
	}

	/// <summary>
	/// Id of the scheduled life notification, stored in PlayerPrefs; null means none is scheduled.
	/// </summary>
	private int? _notifyLifeId
	{
		get
		{
			return PlayerPrefs.HasKey("LifeNotifyId") ? new int?(PlayerPrefs.GetInt("LifeNotifyId")) : null;
		}
		set
		{
			if (value.HasValue)
			{
				PlayerPrefs.SetInt("LifeNotifyId", value.Value);
			}
			else
			{
				PlayerPrefs.DeleteKey("LifeNotifyId");
			}
		}
	}

	/// <summary>
	/// Periodic notification ids stored as one pipe-joined string, for example "3|8|12". Setting
	/// null or an empty array deletes the key.
	/// </summary>
	private int[] _notifyId
	{
		get
		{
			if (!PlayerPrefs.HasKey("NotifyId"))
			{
				return null;
			}
			// RemoveEmptyEntries means an empty stored string yields an empty array rather than
			// null.
			string[] parts = PlayerPrefs.GetString("NotifyId", string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			int[] ids = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				ids[i] = int.Parse(parts[i]);
			}
			return ids;
		}
		set
		{
			if (value != null && value.Length > 0)
			{
				string text = string.Empty;
				for (int i = 0; i < value.Length; i++)
				{
					if (i > 0)
					{
						text += "|";
					}
					text += value[i].ToString();
				}
				PlayerPrefs.SetString("NotifyId", text);
			}
			else
			{
				PlayerPrefs.DeleteKey("NotifyId");
			}
		}
	}

	public void StartSessions()
	{
		// Each analytics service starts only when its key is configured.
		if (!string.IsNullOrEmpty(MelriRo_Platform.google_accountid))
		{
			GoogleAnalytics.StartSession();
		}
		if (!string.IsNullOrEmpty(MelriRo_Platform.flurry_key))
		{
			FlurryBinding.StartSession(MelriRo_Platform.flurry_key);
		}
		RemoveNotifications();
	}

	public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (!string.IsNullOrEmpty(MelriRo_Platform.google_accountid))
			{
				GoogleAnalytics.StopSession();
			}
			if (!string.IsNullOrEmpty(MelriRo_Platform.flurry_key))
			{
				FlurryBinding.EndSession();
			}
			// Pausing ends sessions and schedules reminders; resuming, below, reverses both.
			AddNotifications();
			return;
		}
		if (!string.IsNullOrEmpty(MelriRo_Platform.google_accountid))
		{
			GoogleAnalytics.StartSession();
		}
		if (!string.IsNullOrEmpty(MelriRo_Platform.flurry_key))
		{
			FlurryBinding.StartSession(MelriRo_Platform.flurry_key);
		}
		RemoveNotifications();
	}

	public void OnApplicationQuit()
	{
		if (!string.IsNullOrEmpty(MelriRo_Platform.google_accountid))
		{
			GoogleAnalytics.StopSession();
		}
		if (!string.IsNullOrEmpty(MelriRo_Platform.flurry_key))
		{
			FlurryBinding.EndSession();
		}
		AddNotifications();
	}

	private void AddNotifications()
	{
		Debug.Log("AddNotifications");
		// A life reminder is scheduled only when lives are below the maximum and none is pending.
		// Its delay is the number of seconds until Upgrade.maxLifesTime.
		if (Upgrade.GetLifes() < CONST.MAX_LIFE_COUNT && !_notifyLifeId.HasValue)
		{
			// Picks one of three localized texts, PUSH_LIFE_0 to PUSH_LIFE_2.
			string notificationText = LocalizedTexts.values[(int)TEXT_ID.PUSH_LIFE_0 + (int)(UnityEngine.Random.value * 3f)].values[(int)Localization.language];
			_notifyLifeId = EtceteraAndroid.scheduleNotification((long)(Upgrade.maxLifesTime - DateTime.UtcNow).TotalSeconds, "Zombie Harvest", notificationText, notificationText, string.Empty);
		}

		// Periodic reminders are scheduled only when none are stored, and they stay until
		// RemoveNotifications clears them.
		if (_notifyId != null)
		{
			return;
		}
		int[] ids = new int[CONST.NOTIFICATION_PERIOD.Length];
		for (int i = 0; i < CONST.NOTIFICATION_PERIOD.Length; i++)
		{
			string text = LocalizedTexts.values[(int)TEXT_ID.PUSH_0 + (int)(UnityEngine.Random.value * 3f)].values[(int)Localization.language];
			// Delay equals NOTIFICATION_PERIOD[i] days in seconds; the text is one of three at
			// PUSH_0 to PUSH_2.
			ids[i] = EtceteraAndroid.scheduleNotification((long)(DateTime.UtcNow.AddDays(CONST.NOTIFICATION_PERIOD[i]) - DateTime.UtcNow).TotalSeconds, "Zombie Harvest", text, text, string.Empty);
		}
		_notifyId = ids;
	}

	private void RemoveNotifications()
	{
		Debug.Log("RemoveNotifications");
		// Cancels each stored id, clears the stored ids so the next pause schedules afresh, then
		// cancels all remaining notifications.
		if (_notifyLifeId.HasValue)
		{
			EtceteraAndroid.cancelNotification(_notifyLifeId.Value);
			_notifyLifeId = null;
		}
		if (_notifyId != null)
		{
			for (int i = 0; i < _notifyId.Length; i++)
			{
				EtceteraAndroid.cancelNotification(_notifyId[i]);
			}
			_notifyId = null;
		}
		EtceteraAndroid.cancelAllNotifications();
	}

	public Dictionary<long, UserData> userDatas => _userDatas;

	public Texture2D GetPlayerAvatar()
	{
		// Returns the first entry's avatar; with no user data, the default avatar is returned.
		if (_userDatas.Count > 0)
		{
			Dictionary<long, UserData>.Enumerator enumerator = _userDatas.GetEnumerator();
			enumerator.MoveNext();
			return enumerator.Current.Value.avatar;
		}
		return defaultAvatar;
	}

	public STATE state
	{
		get
		{
			// Always reports OFFLINE, so Login, CheckLike and Toggle take their offline branches,
			// whatever the setter stores in _state.
			return STATE.OFFLINE;
		}
		private set
		{
			// Listeners are notified only when the value actually changes.
			if (_state != value)
			{
				_state = value;
				CallCallback();
			}
		}
	}

	private void CallCallback()
	{
		if (onChangeState != null)
		{
			onChangeState(_state);
		}
	}

	public void CheckInternet(Action<bool> callback)
	{
		// Requests an empty URL and reports true when the request finishes without an error.
		StartCoroutine(WaitForRequest(new WWW(string.Empty), delegate(WWW w)
		{
			callback(string.IsNullOrEmpty(w.error));
		}));
	}

	public override void Init()
	{
	}

	public override void Cleanup()
	{
	}

	private void OnLoginSuccess()
	{
		Login(false, false);
	}

	private void OnReauthorizationSuccess()
	{
		CheckPermissions(false);
	}

	private void OnDialogCompletedWithUrlEvent(string url)
	{
		string[] urlParts = url.Split('?');
		if (urlParts.Length != 2 || urlParts[0] != "fbconnect://success")
		{
			return;
		}
		url = urlParts[1];
		string[] queryParts = url.Split('&');
		if (queryParts.Length <= 0)
		{
			return;
		}
		if (queryParts[0].Split('=')[0] == "request")
		{
			List<long> list = new List<long>();
			for (int i = 1; i < queryParts.Length; i++)
			{
				string[] pair = queryParts[i].Split('=');
				list.Add(long.Parse(pair[1]));
			}
			if (_userDatas.Count > 0)
			{
				Dictionary<long, UserData>.Enumerator enumerator = _userDatas.GetEnumerator();
				enumerator.MoveNext();
				// The invite is sent under the first user entry's id.
				InviteFriends(enumerator.Current.Key, list);
			}
		}
	}

	public void Login(bool force = false, bool checkState = true)
	{
		// With checkState false, the call proceeds whatever the current state is; otherwise it
		// continues only when offline. Either way it ends by moving the state to CONNECTING.
		if (state != STATE.OFFLINE && checkState)
		{
			return;
		}
		state = STATE.CONNECTING;
	}

	public void Logout()
	{
		// Destroys the avatar textures before dropping the user data, then answers any pending
		// wall-post and like callbacks with false.
		FacebookAndroid.logout();
		foreach (KeyValuePair<long, UserData> userData in _userDatas)
		{
			UnityEngine.Object.Destroy(userData.Value.avatar);
			userData.Value.avatar = null;
		}
		_userDatas = new Dictionary<long, UserData>();
		if (_faceBookWallPostCallback != null)
		{
			_faceBookWallPostCallback(false);
			_faceBookWallPostCallback = null;
		}
		if (_faceBookLikeCallback != null)
		{
			_faceBookLikeCallback(false);
			_faceBookLikeCallback = null;
		}
		state = STATE.OFFLINE;
	}

	public void Toggle()
	{
		if (state == STATE.ONLINE)
		{
			Logout();
		}
		else if (state == STATE.OFFLINE)
		{
			Login(true, true);
		}
	}

	private void CheckPermissions(bool force = true)
	{
	}

	public void FacebookInviteFriends()
	{
	}

	/// <summary>
	/// Returns true only when already online and the check has started. It returns false when there
	/// is no app id, no callback, a callback already pending, or a connection in progress. When
	/// offline, it stores the callback and starts a login but still returns false.
	/// </summary>
	public bool CheckLike(Action<bool> callback)
	{
		if (string.IsNullOrEmpty(MelriRo_Platform.fbAppId))
		{
			return false;
		}
		if (callback == null || _faceBookLikeCallback != null)
		{
			return false;
		}
		if (state == STATE.CONNECTING)
		{
			return false;
		}
		_faceBookLikeCallback = callback;
		if (state == STATE.ONLINE)
		{
			CheckLike();
			return true;
		}
		Login(true, true);
		return false;
	}

	private void CheckLike()
	{
	}

	public bool FaceBookWallPost(string msg, string image, string link, Action<bool> callback)
	{
		return false;
	}

	private void _twitterInit()
	{
		// These handlers are added once. A login success posts the stored message, and every
		// finish or failure goes through TwitterWallPostResult.
		TwitterManager.loginSucceededEvent += delegate(string username)
		{
			_twPostMessage();
		};
		TwitterManager.loginFailedEvent += delegate
		{
			TwitterWallPostResult(value: false);
		};
		TwitterManager.requestDidFinishEvent += delegate
		{
			TwitterWallPostResult(value: true);
		};
		TwitterManager.requestDidFailEvent += delegate
		{
			TwitterWallPostResult(value: false);
		};
		TwitterManager.tweetSheetCompletedEvent += delegate(bool result)
		{
			TwitterWallPostResult(result);
		};
		TwitterAndroid.init(MelriRo_Platform.twKey, MelriRo_Platform.twSecret, "twitterplugin");
		// Blocks the calling thread for half a second after init, before attempting login.
		System.Threading.Thread.Sleep(500);
		_twWasInit = true;
		_twitterLogin();
	}

	private void _twitterLogin()
	{
		// When not logged in, only the dialog is shown; the loginSucceededEvent handler continues
		// the work afterwards.
		if (!TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.showLoginDialog(false);
			return;
		}
		if (_twitterCallback != null)
		{
			_twPostMessage();
		}
		if (_followCallback != null)
		{
			_checkFollow();
		}
	}

	private void _twPostMessage()
	{
		// Turns the stored image name into a path under the streaming assets raw folder, waits in
		// 10 ms sleeps until it loads, then posts the message and link with the image bytes.
		_twImage = Application.streamingAssetsPath + "/raw/" + _twImage;
		WWW imageRequest = new WWW(_twImage);
		while (!imageRequest.isDone)
		{
			System.Threading.Thread.Sleep(10);
		}
		TwitterAndroid.postStatusUpdate(_twMsg + " " + _twLink, imageRequest.bytes);
	}

	private void _checkFollow()
	{
		string verb = "post";
		string url = "/1.1/friendships/create.json";
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The follow request sends these fixed user_id and follow parameters.
		dictionary.Add("user_id", "TWITTER_USER_ID");
		dictionary.Add("follow", "true");
		TwitterAndroid.performRequest(verb, url, dictionary);
	}

	private void _loginAndPublishScoreTwitter(string msg, string image, string link)
	{
		_twMsg = msg;
		_twImage = image;
		_twLink = link;
		if (!_twWasInit)
		{
			_twitterInit();
		}
		else
		{
			_twitterLogin();
		}
	}

	public bool TwitterWallPost(string msg, string image, string link, Action<bool> callback)
	{
		// Refuses with false and no side effects when there is no key, no callback, or another
		// Twitter request pending. Otherwise it stores the callback, starts init or login, and
		// returns true.
		if (string.IsNullOrEmpty(MelriRo_Platform.twKey))
		{
			return false;
		}
		if (callback == null)
		{
			return false;
		}
		if (_twitterCallback != null)
		{
			return false;
		}
		if (_followCallback != null)
		{
			return false;
		}
		_twitterCallback = callback;
		_loginAndPublishScoreTwitter(msg, image, link);
		return true;
	}

	public void TwitterWallPostResult(bool value)
	{
		if (_twitterCallback != null)
		{
			_twitterCallback(value);
		}
		// Both slots are cleared after answering, which frees Twitter for the next request.
		_twitterCallback = null;
		if (_followCallback != null)
		{
			_followCallback(value);
		}
		_followCallback = null;
	}

	public void CheckTwitterFollow(Action<bool> callback)
	{
		// Unlike TwitterWallPost, a refusal here is reported through the callback with false.
		if (string.IsNullOrEmpty(MelriRo_Platform.twKey) || Application.internetReachability == NetworkReachability.NotReachable || _twitterCallback != null || _followCallback != null)
		{
			callback(false);
			return;
		}
		_followCallback = callback;
		if (!_twWasInit)
		{
			_twitterInit();
		}
		else
		{
			_twitterLogin();
		}
	}
}
