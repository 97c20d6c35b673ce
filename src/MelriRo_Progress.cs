/*
 * Keeps achievement progress, per-level best scores, star totals and an adaptive difficulty value,
 * persisting them through PlayerPrefs or MelriRo_Achievement.Save and mirroring achievements and
 * the score total to Play Games or GameCircle on game-center platforms. Init must run first: it
 * builds the 32-entry _achievements array, indexed by ACHIEVEMENT value, that every achievement
 * method reads. During play, IncParam counts events into an achievement's levelParam, EndLevel
 * turns those counts into a percentage on a win, and UnlockAchievement stores any higher
 * percentage, grants coins near completion and calls ReportAndSave. AddPoints keeps best scores
 * and a running total, while CalculateComplexity and SaveComplexityStatistic move the difficulty
 * step using recent losses and bag counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class MelriRo_Progress {
    public static string PREFIX_KEY = "ap_melriro_";
    /// <summary>
    /// Filled once by Init; position i holds the achievement for ACHIEVEMENT value i, so the
    /// accessors below fail with a null reference if they are called before Init.
    /// </summary>
    static MelriRo_Achievement[] _achievements = null;
	/// <summary>
	/// Names in ACHIEVEMENT order, returned by GetAchievementFileName; the same names, behind
	/// MelriRo_Platform.prefix, form the non-iOS achievement ids built in Init.
	/// </summary>
	static string[] _achievementFileName = {
		"boec",//0
		"gryppa",//1
		"otryad",//2
		"armia",//3
		"demobilizacia",//4
		"borodino",//5
		"nokaut",//6
		"posledniyboy",//7
		"ohotniknavampirov",//8
		"speshka",//9
		"masterdrobovika",//10
		"lavina",//11
		"bogatuyyrogay",//12
		"popolnenie",//13
		"naposledneysekynde",//14
		"chistoenebo",//15
		"bogopodobnuy",//16
		"posledniygeroy",//17
		"nepobedimuy",//18
		"lynnayapohodka",//19
		"perereglianny",//20
		"dosvidaniyamerry",//21
		"krytoepike",//22
		"otrava",//23
		"klabische",//24
		"triller",//25
		"salut",//26
		"ledushki",//27
		"oglyshenisieden",//28
		"gordunya",//29
		"fitil",//30
		"polkovodec"//31
	};
    static Action<string>   onAuth;
    static Action           onNoAuth;
    static Action<string>   onSendScore;
    /// <summary>
    /// Set by Init: false on the first launch, while the MoPubWasFirst key is still missing, and
    /// true on every later launch.
    /// </summary>
    public static bool      showMoPub = true;
    public MelriRo_Progress() {
    }
    public static float GetAchievementProgress( int id ) {
        return (float)_achievements[id].progress;
    }
    /// <summary>
    /// These flags record whether an achievement was shared; PostFacebook and PostTwitter set them
    /// and save that one achievement at once, and Reset clears them.
    /// </summary>
    public static bool WasPostedFacebook( ACHIEVEMENT achievement ) {
        return _achievements[(int)achievement].facebook;    }
    public static bool WasPostedTwitter( ACHIEVEMENT achievement ) {
        return _achievements[(int)achievement].twitter;    }
    public static void PostFacebook( ACHIEVEMENT achievement ) {
        MelriRo_Achievement a = _achievements[(int)achievement];
        a.facebook  = true;
        a.Save();
    }
    public static void PostTwitter( ACHIEVEMENT achievement ) {
        MelriRo_Achievement a = _achievements[(int)achievement];
        a.twitter = true;
        a.Save();
    }
    public static string GetAchievementFileName( ACHIEVEMENT id ) {
        return _achievementFileName[(int)id];
    }
    /// <summary>
    /// The array is only built while it is null, so repeated calls keep the existing progress
    /// objects; the service event subscriptions and analytics setup below still run on each call.
    /// </summary>
    public static void Init() {
        Debug.Log( "Init progress" );
        if( _achievements == null ) {
            // iOS entries use fixed service ids, and other platforms build ids from
            // MelriRo_Platform.prefix plus the name. Entries built from an id alone are given no
            // type or threshold; LEVEL entries must reach criticalParam within one level, while
            // GAME entries accumulate across won levels.
            if( MelriRo_Platform.current == PLATFORM.iOS ) {
                _achievements = new MelriRo_Achievement[32] {
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQAQ"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQAg"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQBA"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQBQ"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQAw"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQCg"),
                    new MelriRo_Achievement("XXXXXXXXXXXXXXXXXA"),
                    new MelriRo_Achievement("XXXXXXXXXXXXXXXXXB"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQCA"),
                    new MelriRo_Achievement("XXXXXXXXXXXXXXXXXC", ACHIEVEMENT_TYPE.LEVEL,     30),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQBw", ACHIEVEMENT_TYPE.LEVEL,      7),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQCQ", ACHIEVEMENT_TYPE.LEVEL,      5),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQDA", ACHIEVEMENT_TYPE.LEVEL,      1),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQCw", ACHIEVEMENT_TYPE.LEVEL,      3),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQDQ", ACHIEVEMENT_TYPE.GAME,      10),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQDg", ACHIEVEMENT_TYPE.GAME,       5),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQEA", ACHIEVEMENT_TYPE.GAME,      15),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQDw"),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQEQ", ACHIEVEMENT_TYPE.GAME,      75),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQEg", ACHIEVEMENT_TYPE.GAME,      15),
                    new MelriRo_Achievement("XXXXXXXXXXXXXXXXXD", ACHIEVEMENT_TYPE.GAME,       5),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQEw", ACHIEVEMENT_TYPE.GAME,      30),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQFA", ACHIEVEMENT_TYPE.GAME,      10),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQFQ", ACHIEVEMENT_TYPE.LEVEL,     10),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQFg", ACHIEVEMENT_TYPE.LEVEL,      1),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQFw", ACHIEVEMENT_TYPE.GAME,      10),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQGA", ACHIEVEMENT_TYPE.GAME,       5),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQGQ", ACHIEVEMENT_TYPE.GAME,       1),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQGg", ACHIEVEMENT_TYPE.GAME,       1),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQGw", ACHIEVEMENT_TYPE.GAME,       3),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQHA", ACHIEVEMENT_TYPE.GAME,       5),
                    new MelriRo_Achievement("CgkIjbvQvLIOEAIQHQ")
                };
            }else {
                // Order must stay aligned with _achievementFileName and the ACHIEVEMENT enum,
                // since EndLevel casts its loop index straight back to ACHIEVEMENT.
                _achievements = new MelriRo_Achievement[32] {
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".boec" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".gryppa" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".otryad" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".armia" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".demobilizacia" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".borodino" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".nokaut" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".posledniyboy" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".ohotniknavampirov" ),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".speshka",          ACHIEVEMENT_TYPE.LEVEL, 30),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".masterdrobovika",  ACHIEVEMENT_TYPE.LEVEL, 7),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".lavina",           ACHIEVEMENT_TYPE.LEVEL, 5),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".bogatuyyrogay",    ACHIEVEMENT_TYPE.LEVEL, 1),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".popolnenie",       ACHIEVEMENT_TYPE.LEVEL, 3),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".naposledneysekynde",         ACHIEVEMENT_TYPE.GAME, 10),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".chistoenebo",      ACHIEVEMENT_TYPE.GAME, 5),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".bogopodobnuy",     ACHIEVEMENT_TYPE.GAME, 15),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".posledniygeroy"),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".nepobedimuy",      ACHIEVEMENT_TYPE.GAME, 75),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".lynnayapohodka",   ACHIEVEMENT_TYPE.GAME, 15),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".perereglianny",    ACHIEVEMENT_TYPE.GAME, 5),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".dosvidaniyamerry", ACHIEVEMENT_TYPE.GAME, 30),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".krytoepike",       ACHIEVEMENT_TYPE.GAME, 10),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".otrava",           ACHIEVEMENT_TYPE.LEVEL, 10),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".klabische",        ACHIEVEMENT_TYPE.LEVEL, 1),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".triller",          ACHIEVEMENT_TYPE.GAME, 10),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".salut",            ACHIEVEMENT_TYPE.GAME, 5),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".ledushki",         ACHIEVEMENT_TYPE.GAME, 1),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".oglyshenisieden",  ACHIEVEMENT_TYPE.GAME, 1),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".gordunya",         ACHIEVEMENT_TYPE.GAME, 3),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".fitil",            ACHIEVEMENT_TYPE.GAME, 5),
                    new MelriRo_Achievement( MelriRo_Platform.prefix + ".polkovodec")
                };
            }
        }
        // On Play Games, a successful sign-in triggers ReportAndSave so stored progress is pushed,
        // and sign-in is only started when not already signed in. On GameCircle, a manager object
        // is created before AGSClient.Init, ReportAndSave runs once the service reports ready, and
        // a not-ready error is ignored.
        if( MelriRo_Platform.isGameCenter ) {
            switch( MelriRo_Platform.current ) {
                case PLATFORM.AndroidPlayMarket:
                    GPGManager.authenticationSucceededEvent +=  delegate(string param) {
                        ReportAndSave();
                    };
                    if( !PlayGameServices.isSignedIn() ) {
                        PAI_ADV.NoCBOnResume    = true;
                        PlayGameServices.authenticate();
                    } 
                    break;
                case PLATFORM.AndroidAmazone:
                    new GameObject("GameCircleManager").AddComponent<GameCircleManager>();
                    AGSClient.ServiceReadyEvent     += delegate () {
                        AGSClient.SetPopUpEnabled( true );
                        AGSClient.SetPopUpLocation( GameCirclePopupLocation.TOP_CENTER );
                        ReportAndSave();
                    };
                    AGSClient.ServiceNotReadyEvent  += delegate(string error) {
                        
                    };
                    AGSClient.Init(true, true, false);
                    break;
                default:
                    break;
            }
        }
        if( !string.IsNullOrEmpty(MelriRo_Platform.google_accountid) ) {
            GoogleAnalytics.Init( MelriRo_Platform.google_accountid, GoogleAnalytics.LogLevel.ERROR, 30 );
        }
        // The key is written on the first launch, so showMoPub stays false for that session only.
        if( PlayerPrefs.HasKey( "MoPubWasFirst" ) ) {
            showMoPub   = true;
        }else{
            showMoPub   = false;
            PlayerPrefs.SetInt( "MoPubWasFirst", 1 );
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Pushes local state to the active service: Play Games gets an unlock for each achievement at
    /// 100 or more and no partial progress, while GameCircle gets every achievement's percentage
    /// under the id with dots replaced by underscores, and only when its service is ready. Other
    /// platforms, or no game center, do nothing.
    /// </summary>
    public static void ReportAndSave() {
        if( MelriRo_Platform.isGameCenter ) {
            switch( MelriRo_Platform.current ) {
                case PLATFORM.AndroidPlayMarket:
                    foreach( MelriRo_Achievement a in _achievements ) {
                        if( a.progress >= 100 ) {
                            PlayGameServices.unlockAchievement( a.id, true );
                        }
                    }
                    break;
                case PLATFORM.AndroidAmazone:
                    if( AGSClient.IsServiceReady() ) {
                        foreach( MelriRo_Achievement a in _achievements ) {
                            AGSAchievementsClient.UpdateAchievementProgress( a.id.Replace(".", "_"), (float)a.progress, 0 );
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Indexes of achievements that reached 99 percent, appended by UnlockAchievement and never
    /// cleared in this class.
    /// </summary>
    public static List<int> newAchievements = new List<int>();
    /// <summary>
    /// Read only by EndLevel, where INVINCIBLE is counted only while it is false.
    /// </summary>
    public static bool wasFertilizerDamage = false;
    /// <summary>
    /// Shorthand for full completion at 100 percent.
    /// </summary>
    public static bool UnlockAchievement( ACHIEVEMENT achievement ) {
        return UnlockAchievement( achievement, 100.0f );
    }
    /// <summary>
    /// Accepts a value only when it raises the stored percentage and the achievement is not yet at
    /// 100, and returns true only then. At 99 or more it also adds the coin reward from
    /// CONST.COINS_ACHIEVEMENT and queues the index in newAchievements. Example: stored 40, a call
    /// with 60 stores 60 and reports it; a later call with 50 returns false and changes nothing.
    /// </summary>
    public static bool UnlockAchievement( ACHIEVEMENT achievement, float progress ) {
        Debug.Log( "UnlockAchievement " + achievement + " " + progress );
        bool result                     = false;
        MelriRo_Achievement a             = _achievements[(int)achievement];
        if( progress > a.progress && a.progress < 100 ) {
            if( progress >= 99 ) {
                Upgrade.AddCoins( CONST.COINS_ACHIEVEMENT[(int)achievement] );
                newAchievements.Add( (int)achievement );
                Debug.Log( "newAchievements.Add " + achievement );
            }
            a.progress                  = progress;
            a.wasReported               = true;
            a.Save();
            result                      = true;
            ReportAndSave();
        }
        return result;
    }
    /// <summary>
    /// Clears progress, the reported flag and both share flags for every achievement and saves each
    /// one; nothing is sent to the services.
    /// </summary>
    public static void Reset() {
        foreach( MelriRo_Achievement a in _achievements ) {
            a.progress      = 0;
            a.wasReported   = false;
            a.facebook      = false;
            a.twitter       = false;
            a.Save();
        }
    }
    /// <summary>
    /// On a win, it first grants boss achievements and adds the fertilizer and plate counts, so
    /// those increments join this level's totals, and then folds every achievement's levelParam
    /// into its progress. On a loss nothing changes, so levelParam counts stay until ResetParam,
    /// ResetParamAll or the next win handles them.
    /// </summary>
    public static void EndLevel( bool win, int points ){
        if( win ) {
            // Some bosses count only when CONST.MUST_BOSS_DIE holds for the current location and
            // level; TOMATO, CORN, PUMPKIN and CUCUMBER count on any win against them.
            switch( GameLogic.bossType ) {
                case BOSS_TYPE.DEFAULT:
                    if( CONST.MUST_BOSS_DIE( BOSS_TYPE.DEFAULT,          GameLogic.locationNumber, GameLogic.levelNumber ) ) {
                        UnlockAchievement( ACHIEVEMENT.CAPTAIN );   }       break;
                case BOSS_TYPE.TOMATO:           UnlockAchievement( ACHIEVEMENT.TOMATO );   break;
                case BOSS_TYPE.CORN:             UnlockAchievement( ACHIEVEMENT.CORN );     break;
                case BOSS_TYPE.ZOMBOPOLEON:
                    if( CONST.MUST_BOSS_DIE( BOSS_TYPE.ZOMBOPOLEON,      GameLogic.locationNumber, GameLogic.levelNumber ) ) {
                        UnlockAchievement( ACHIEVEMENT.ZOMBOPOLEON );   }   break;
                case BOSS_TYPE.DYSON:
                    if( CONST.MUST_BOSS_DIE( BOSS_TYPE.DYSON,            GameLogic.locationNumber, GameLogic.levelNumber ) ) {
                        UnlockAchievement( ACHIEVEMENT.DYSON );         }   break;
                case BOSS_TYPE.KING:
                    if( CONST.MUST_BOSS_DIE( BOSS_TYPE.KING,             GameLogic.locationNumber, GameLogic.levelNumber ) ) {
                        UnlockAchievement( ACHIEVEMENT.KING );          }   break;
                case BOSS_TYPE.PUMPKIN:          UnlockAchievement( ACHIEVEMENT.PUMPKIN );  break;
                case BOSS_TYPE.CUCUMBER:         UnlockAchievement( ACHIEVEMENT.CUCUMBER ); break;
                case BOSS_TYPE.DRACULA:
                    if( CONST.MUST_BOSS_DIE( BOSS_TYPE.DRACULA,          GameLogic.locationNumber, GameLogic.levelNumber ) ) {
                        UnlockAchievement( ACHIEVEMENT.DRACULA );       }   break;
            }
            // LAST_HERO is granted when Fertilizer.GetCount() is 1; INVINCIBLE gets one step when
            // the count is 6 and wasFertilizerDamage is false; CEMETERY gets one step for four or
            // more plate enemies.
            if( Fertilizer.GetCount() == 1 )                                                        {   UnlockAchievement( ACHIEVEMENT.LAST_HERO );     }
            else if( Fertilizer.GetCount() == 6 && !MelriRo_Progress.wasFertilizerDamage )            {   IncParam( ACHIEVEMENT.INVINCIBLE );             }
            if( PlateEnemy.GetCount() >= 4 )                                                        {   IncParam( ACHIEVEMENT.CEMETERY );               }
        }
        // Loops over exactly 32 indexes, so the array and the enum must have that many members.
        for( int i = 0; i < 32; i++ ) {
            MelriRo_Achievement a = _achievements[i];
            if( win ) {
                // GAME example: criticalParam 75, param 70 and levelParam 3 give param 73 and p =
                // 100 * 73 / 75 = 97.3, which is stored. LEVEL example: criticalParam 7 and
                // levelParam 7 give p = 100 and unlock it; LEVEL counts never carry over, because
                // levelParam is zeroed below.
                if( a.type == ACHIEVEMENT_TYPE.GAME ) {
                    a.param += a.levelParam;
                    if( a.progress < 100 ){
                        float p = Mathf.Min( 100.0f * a.param / a.criticalParam, 100 );
                        UnlockAchievement( (ACHIEVEMENT)i, p );
                    }
                }else if( a.type == ACHIEVEMENT_TYPE.LEVEL ) {
                    if( a.progress < 100 ){
                        float p = Mathf.Min( 100.0f * a.levelParam / a.criticalParam, 100 );
                        UnlockAchievement( (ACHIEVEMENT)i, p );
                    }
                }
                // Zeroed for every entry after a win, including untyped ones, and saved so the
                // accumulated param persists.
                a.levelParam    = 0;
                a.Save();
            }
        }
    }
    /// <summary>
    /// Adds one event to an achievement's per-level count. For LEVEL entries, partial progress
    /// below 100 is stored at once, but the final 100 is left to EndLevel on a win: with
    /// criticalParam 5, a levelParam of 4 stores 80, while the fifth event gives 100 and is not
    /// stored here. GAME entries only log the projected value, and their progress changes in
    /// EndLevel.
    /// </summary>
    public static void IncParam( ACHIEVEMENT achievement ) {
        MelriRo_Achievement a = _achievements[(int)achievement];
        ++a.levelParam;
        switch( a.type ) {
            case ACHIEVEMENT_TYPE.LEVEL:
                if( a.progress < 100 ){
                    float p = Mathf.Min( 100.0f * a.levelParam / a.criticalParam, 100 );
                    Debug.Log( "Fake " + achievement + " " + p );
                    if( p < 100 ) {
                        UnlockAchievement( achievement, p );
                    }
                }
                break;
            case ACHIEVEMENT_TYPE.GAME:
                if( a.progress < 100 ) {
                    float p = Mathf.Min( 100.0f * (a.levelParam + a.param) / a.criticalParam, 100 );
                    Debug.Log( "Fake " + achievement + " " + p );
                }
                break;
        }
    }
    /// <summary>
    /// Drops the current level's count unless the combined count already reaches criticalParam.
    /// Example with criticalParam 10 and param 6: levelParam 3 totals 9 and is cleared, while
    /// levelParam 4 totals 10 and is kept.
    /// </summary>
    public static void ResetParam( ACHIEVEMENT achievement ) {
        MelriRo_Achievement a = _achievements[(int)achievement];
        if( a.levelParam + a.param < a.criticalParam ) {
            a.levelParam    = 0;
        }
    }
    /// <summary>
    /// Clears every per-level count without touching accumulated param or progress.
    /// </summary>
    public static void ResetParamAll() {
        foreach( MelriRo_Achievement a in _achievements ) {
            a.levelParam    = 0;
        }
    }
    /// <summary>
    /// A level counts as played as soon as its points key exists, even with a score of 0.
    /// </summary>
    public static bool WasPlayed( int locationNumber, int levelNumber ) {
        string keyPlayed = "points_" + locationNumber + "_" + levelNumber;
        return PlayerPrefs.HasKey( keyPlayed );
    }
    /// <summary>
    /// Writes 0 only when the key is absent, so an existing best score is never overwritten.
    /// </summary>
    public static void SetPlayed( int locationNumber, int levelNumber ) {
        string keyPlayed = "points_" + locationNumber + "_" + levelNumber;
        if( !WasPlayed( locationNumber, levelNumber ) ) {
            PlayerPrefs.SetInt( keyPlayed, 0 );
            PlayerPrefs.Save();
        }
    }
    public static int GetPoints() {
        return PlayerPrefs.GetInt( "points" );
    }
    public static int GetLevelPoints() {
        return GetLevelPoints( GameLogic.locationNumber, GameLogic.levelNumber );
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so unplayed levels score 0.
    /// </summary>
    public static int GetLevelPoints( int locationNumber, int levelNumber ) {
        string keyPlayed = "points_" + locationNumber + "_" + levelNumber;
        return PlayerPrefs.GetInt( keyPlayed );
    }
    /// <summary>
    /// Checks thresholds from the highest down and returns the first one met as 1 to 3 stars, or 0
    /// below the lowest. Example with thresholds 100, 200, 300 and 250 points: index 2 fails, index
    /// 1 passes, giving 2 stars.
    /// </summary>
    public static int GetLevelStars( int locationNumber, int levelNumber ) {
        int points  = GetLevelPoints( locationNumber, levelNumber );
        for( int i = 2; i >= 0; --i ) {
            if( CONST.STAR_PRICE[locationNumber,levelNumber,i] <= points ) {
                return i + 1;
            }
        }
        return 0;
    }
    public static int GetLocationStars( int locationNumber ) {
        int number  = 0;
        for( int i = 0; i < CONST.LEVELS_IN_LOCATION; ++i ) {
            number  += GetLevelStars( locationNumber, i );
        }
        return number;
    }
    /// <summary>
    /// Sums stars over locations 0, 1 and 2.
    /// </summary>
    public static int GetStarCount() {
        int stars       = 0;
        for( int i = 0; i < 3; ++i ) {
            stars           += GetLocationStars( i );
        }
        return stars;
    }
    /// <summary>
    /// Stores value only if it beats the level's best, then raises the running total by the
    /// difference and submits that total to the active leaderboard. Example: with a best of 120 and
    /// a new score of 150, the level key becomes 150 and the total grows by 30. Returns whether a
    /// new best was set.
    /// </summary>
    public static bool AddPoints( int value ) {
        bool isNewRecord        = false;
        string keyPlayed        = "points_" + GameLogic.locationNumber + "_" + GameLogic.levelNumber;
        int currentPoints       = PlayerPrefs.GetInt( keyPlayed );
        if( value > currentPoints ) {
            isNewRecord         = true;
            PlayerPrefs.SetInt( keyPlayed, value );
            int points          = GetPoints();
            points              += value - currentPoints;
            PlayerPrefs.SetInt( "points", points );
            if( MelriRo_Platform.isGameCenter ) { 
                switch( MelriRo_Platform.current ) {
                    case PLATFORM.AndroidPlayMarket:
                        PlayGameServices.submitScore( "CgkIjbvQvLIOEAIQAA", points ); 
                        break;
                    case PLATFORM.AndroidAmazone:
                        if( AGSClient.IsServiceReady() ) {
                            Debug.Log("AGSLeaderboardsClient.SubmitScore zhiab.score " + points );
                            AGSLeaderboardsClient.SubmitScore("zhiab_score", points, 0);
                        }
                        break;
                }
            }
        }
        // FLURRY LOCATION PASSED
        if( currentPoints <= 0 && GameLogic.levelNumber == 29 && !string.IsNullOrEmpty(MelriRo_Platform.flurry_key) ) {
            // Fires when the previous best was 0 or less and the level number is 29, whether or
            // not this call set a new record; the event name uses a one-based location number.
            FlurryBinding.LogEvent( "Game_win_location_" + (GameLogic.locationNumber + 1), true );
        }
        // One Save covers both the level write and the total write above.
        PlayerPrefs.Save();
        return isNewRecord;
    }
    /// <summary>
    /// Persisted under melriro_complexity by SaveComplexityStatistic and reloaded by
    /// CalculateComplexity.
    /// </summary>
    private static int _complexity     = 0;
    public  static int complexity {
        get {
            // Levels listed in CONST.COMPLEXITY_IGNORE_LEVELS always see difficulty 0, whatever
            // value is stored.
            if( System.Array.IndexOf(CONST.COMPLEXITY_IGNORE_LEVELS,GameLogic.levelLocationNumber) >= 0 ) {
                return 0;
            }
            return _complexity;
        }
    }
    /// <summary>
    /// Reloads the stored difficulty and may move it by one step, but only for a flat level index
    /// of 10 or more whose level has no score yet. It reads the loss count of the current level and
    /// the loss and bag counts of the two nearest earlier levels that are not in the ignore list.
    /// The result stays in memory until SaveComplexityStatistic persists it.
    /// </summary>
    public static void CalculateComplexity() {
        _complexity     = PlayerPrefs.GetInt( "melriro_complexity", 0 );
        if( GameLogic.levelLocationNumber < 10 || GetLevelPoints() > 0 ) {   return;  }
        // CURRENT //
        string kp       = "melriro_" + GameLogic.locationNumber.ToString("0") + "_" + GameLogic.levelNumber.ToString("00") + "_";
        int currentLosed= PlayerPrefs.GetInt( kp + "lose", 0 );
        // PREV - 1 //
        int an          = GameLogic.levelLocationNumber;
        do  {
            --an;
        }while( System.Array.IndexOf(CONST.COMPLEXITY_IGNORE_LEVELS,an) >= 0 );
        kp              = "melriro_" + (an/CONST.LEVELS_IN_LOCATION).ToString("0") + "_" + (an%CONST.LEVELS_IN_LOCATION).ToString("00") + "_";
        int prevLosed   = PlayerPrefs.GetInt( kp + "lose", 0 );
        int prevBags    = PlayerPrefs.GetInt( kp + "bags", 0 );
        // PREV - 2 //
        do  {
            --an;
        }while( System.Array.IndexOf(CONST.COMPLEXITY_IGNORE_LEVELS,an) >= 0 );
        kp              = "melriro_" + (an/CONST.LEVELS_IN_LOCATION).ToString("0") + "_" + (an%CONST.LEVELS_IN_LOCATION).ToString("00") + "_";
        int prev2Losed  = PlayerPrefs.GetInt( kp + "lose", 0 );
        int prev2Bags   = PlayerPrefs.GetInt( kp + "bags", 0 );
        // CALC //
        if( currentLosed == 0 ) {
            if( prevLosed == 0 ) {
                if( prevBags + prev2Bags <= CONST.LOCATION_BAGS[GameLogic.locationNumber] ) {
                    if( prevLosed + prev2Losed < 1 && _complexity < 2 ) {
                        ++_complexity;
                    }
                }else if( _complexity > 0 ) {
                    --_complexity;
                }

            }
        }else if( currentLosed == 2 || currentLosed == 4 ) {
            if( _complexity > 0 ) {
                --_complexity;
            }
        }
    }
    /// <summary>
    /// Called when a level ends: a win records the bag count, a loss increments the loss counter
    /// that CalculateComplexity reads, and in both cases the current difficulty is persisted.
    /// </summary>
    public static void SaveComplexityStatistic( bool win, int bags ) {
        string kp       = "melriro_" + GameLogic.locationNumber.ToString("0") + "_" + GameLogic.levelNumber.ToString("00") + "_";
        if( win ) {
            PlayerPrefs.SetInt( kp + "bags", bags );
        }else{
            PlayerPrefs.SetInt( kp + "lose", PlayerPrefs.GetInt( kp + "lose", 0 ) + 1 );
        }
        PlayerPrefs.SetInt( "melriro_complexity", _complexity );
        PlayerPrefs.Save();
    }
}
