/// <summary>
/// Declares the game's enumerations, each with explicit numbers: file sections, the phases and
/// animations of characters, interface actions and menus, shop and upgrade items, text ids,
/// languages, platforms and payment states. Many begin with NO, NONE or UNKNOWN set to -1 as an
/// empty marker, and end with TOTAL or ALL equal to the number of members counted from 0, so that
/// last member can bound a loop or size an array. The enums are separate types. A PHASE enum and an
/// ANIM enum for the same character need not give like-named members the same number. FILE_MODE
/// alone is internal.
/// </summary>
internal enum FILE_MODE
{
    /// <summary>
    /// DEFAULT is 0, so default(FILE_MODE) and any unassigned FILE_MODE field read as DEFAULT.
    /// </summary>
    DEFAULT = 0,
    PLANTS = 1,
    BONUS_CHANCES = 2,
    SHELF_POSITIONS = 3,
    SHELF_STUFF = 4,
    DESCENT_PARAMETER = 5,
    KAMIKAZE_PARAMETER = 6,
    GOOD_PILOT_PARAMETER = 7,
    CARROT_PARAMETER = 8,
    ENEMY_APPEARANCE = 9,
    ENEMY_LOOP_APPEARANCE = 10,
    BOSS_TYPE = 11,
    FOG = 12,
    FROG = 13,
    BOX_POINTS = 14,
    /// <summary>
    /// Equals the count of the modes 0 to 14, which is 15. It is not itself a mode.
    /// </summary>
    TOTAL = 15,
}

public enum FINAL_SHELF_POSITION
{
    TOP = 0,
    MIDDLE = 1,
    BOTTOM = 2,
    TOTAL = 3,
}

public enum FLY_ENEMY_PHASE
{
    MOVE = 0,
    ATTACK = 1,
}

public enum FROG_PHASE
{
    /// <summary>
    /// NO is -1, but default(FROG_PHASE) is 0, which is JUMP_START. A field that is never assigned
    /// therefore reads as a jump start, not as NO.
    /// </summary>
    NO = -1,
    JUMP_START = 0,
    IDLE_1 = 1,
    IDLE_2 = 2,
    IDLE_3 = 3,
    SPECIAL_START = 4,
    SPECIAL_LOOP = 5,
    SPECIAL_END = 6,
    CHEW_LOOP = 7,
    SPIT_START = 8,
    SPIT_END = 9,
    JUMP_END = 10,
    VICTORY = 11,
    /// <summary>
    /// ALL is 12, the count of JUMP_START through VICTORY. NO lies outside 0 to 11, so it cannot
    /// index an array sized by ALL.
    /// </summary>
    ALL = 12,
}

public enum FROG_SOUND
{
    JUMP = 0,
    ATTACK = 1,
    CHEW = 2,
    SPLIT = 3,
}

public enum GAME_PHASE
{
    MENU = 0,
    START_LEVEL = 1,
    PLAY = 2,
    PAUSE = 3,
    END_LEVEL = 4,
}

public enum GOOD_PILOT_ANIM
{
    NO = -1,
    MOVE = 0,
    ATTACK = 1,
    ALL = 2,
}

public enum GOOD_PILOT_PHASE
{
    NO = -1,
    MOVE = 0,
    ATTACK = 1,
    /// <summary>
    /// ESCAPE is 2, the same number as GOOD_PILOT_ANIM.ALL, so casting this phase to
    /// GOOD_PILOT_ANIM yields ALL rather than an animation.
    /// </summary>
    ESCAPE = 2,
}

public enum GORILLA_PHASE
{
    NO = -1,
    MOVE = 0,
    JUMP_START = 1,
    JUMP_END = 2,
    CHANGE = 3,
    SPECIAL_START = 4,
    SPECIAL_LOOP = 5,
    ATTACK_START = 6,
    ATTACK_END = 7,
    DEATH_START = 8,
    DEATH_START_2 = 9,
    DEATH_LOOP = 10,
    ALL = 11,
}

public enum IF_ACTION
{
    /// <summary>
    /// NONE is -1, while default(IF_ACTION) is 0, which is SKIP_BRIEFING.
    /// </summary>
    NONE = -1,
    SKIP_BRIEFING = 0,
    START_GAME = 1,
    MAIN_MENU = 2,
    PAUSE = 3,
    RESTART = 4,
    SPECIAL = 5,
    SHOP = 6,
    UPGRADE = 7,
    SOUND = 8,
    TWITTER = 9,
    FACEBOOK = 10,
    GAMECENTER = 11,
    BUY_PLANT = 12,
    BUY_SPEC = 13,
    BUY_COIN = 14,
    RESET_PROGRESS = 15,
    BACK = 16,
    BACK_ACHIEVEMENT = 17,
    BUY_NEED_SPEC = 18,
    SHOW_OFFER = 19,
    BUY_SUPER = 20,
    ADD_COINS = 21,
    CANCEL_NOT_ENOUGHT = 22,
    SELECT_LOCATION = 23,
    FULL_VERSION = 24,
    OPEN_LOCATION = 25,
    EARTHQUAKE = 26,
    QUIT = 27,
    SMS = 28,
    PAY_PAL = 29,
    /// <summary>
    /// NO is an ordinary action numbered 30. It is distinct from the empty marker NONE at -1.
    /// </summary>
    NO = 30,
    DONATE = 31,
    TEST_RATE = 32,
    SECRET = 33,
    APP_STORE = 34,
    GOOGLE_PLAY = 35,
    SCORES = 36,
    FB_POPUP = 37,
    VIDEO = 38,
    REDEEM = 39,
    DISCOUNT = 40,
    CLOSE_POPUP = 41,
    FULLSCREEN_ADS = 42,
}

public enum IF_MENU_ID
{
    /// <summary>
    /// NONE is -1 and DEFAULT is 0, so an unassigned IF_MENU_ID reads as DEFAULT, not NONE.
    /// </summary>
    NONE = -1,
    DEFAULT = 0,
    ACHIEVEMENTS = 1,
    CREDITS = 2,
    GAME = 3,
    MAIN_MENU = 4,
    PAUSE = 5,
    WIN = 6,
    LOSE = 7,
    SHOP1 = 8,
    SHOP2 = 9,
    SHOP3 = 10,
    GOT_ACHIEVEMENT = 11,
    NEED_CHARGES = 12,
    LEVEL_SELECT = 13,
    UPGRADE = 14,
    BRIEFING = 15,
    LOADING = 16,
    SHOP_SUCCESS = 17,
    SHOP_OFFER = 18,
    NOT_ENOUGH = 19,
    INTRO = 20,
    SHOP_WAIT = 21,
    SHOP_FAIL = 22,
    START_HINT = 23,
    RESTART = 24,
    EXIT = 25,
    FADE = 26,
    LOSER = 27,
    LOCATION_SELECT = 28,
    FULL_VERSION = 29,
    PROPOSAL = 30,
    FULL_VERSION_IN_GAME = 31,
    QUIT = 32,
    ANDROID_PAID = 33,
    DONATE = 34,
    SECRET_WIN = 35,
    SECRET_PROPOSAL = 36,
    WEB_PROPOSAL = 37,
    ADDITIONAL_LIFE = 38,
    FB_ERROR = 39,
    SHOP_LIFE = 40,
    OPEN_LOCATION = 41,
    ADS_NO_INTERNET = 42,
    ADS_NO_DATA = 43,
    DISCOUNT = 44,
    DISCOUNT_SUCCESS = 45,
    TEMP_UPGRADE_SHOW = 46,
    TEMP_UPGRADE_BUY = 47,
    /// <summary>
    /// SHOP4 is 48, apart from SHOP1 to SHOP3 at 8 to 10, so a numeric range test over 8 to 10
    /// misses it.
    /// </summary>
    SHOP4 = 48,
}

public enum JUMP_ENEMY_ANIM
{
    NO = -1,
    /// <summary>
    /// Like-named members differ in number from JUMP_ENEMY_PHASE. LAND_LOOP is 0 here and 1 there,
    /// and JUMP_START is 3 here and 5 there, so a cast between the two does not keep the name.
    /// </summary>
    LAND_LOOP = 0,
    LAND_END = 1,
    MOVE = 2,
    JUMP_START = 3,
    JUMP = 4,
    JUMP_END = 5,
    MOVE_2 = 6,
    JUMP_START_2 = 7,
    JUMP_2 = 8,
    JUMP_END_2 = 9,
    SPECIAL_START = 10,
    SPECIAL_END = 11,
    ATTACK_START = 12,
    ATTACK_LOOP = 13,
    ATTACK_START_2 = 14,
    ATTACK_LOOP_2 = 15,
    DEATH_START = 16,
    DEATH_LOOP = 17,
    DEATH_2 = 18,
    DEATH_LOOP_2 = 19,
    ALL = 20,
}

public enum JUMP_ENEMY_PHASE
{
    NO = -1,
    LAND_START = 0,
    LAND_LOOP = 1,
    LAND_END = 2,
    MOVE_IN_CELL = 3,
    MOVE_TO_CELL = 4,
    JUMP_START = 5,
    JUMP = 6,
    JUMP_END = 7,
    SPECIAL_START = 8,
    SPECIAL_END = 9,
    CHANGE_START = 10,
    CHANGE = 11,
    CHANGE_END = 12,
    ATTACK_START = 13,
    ATTACK_LOOP = 14,
    ESCAPE_START = 15,
    ESCAPE = 16,
    DEATH_START = 17,
    DEATH_LOOP = 18,
    DEATH_SPECIAL = 19,
    ALL = 20,
}

public enum KING_PHASE
{
    NO = -1,
    IDLE = 0,
    CRY = 1,
    JUMP = 2,
    WOUND = 3,
    SPECIAL = 4,
    AIM_START = 5,
    AIM_LOOP = 6,
    ATTACK_START = 7,
    ATTACK_END = 8,
    MISS = 9,
    DEATH_START = 10,
    DEATH_END = 11,
    RETIRE = 12,
    FALL = 13,
    ALL = 14,
}

public enum LANGUAGE
{
    /// <summary>
    /// UNKNOWN is -1 while ENGLISH is 0, so an unassigned LANGUAGE reads as ENGLISH. ALL is 10 and
    /// counts ENGLISH through CHINESE_2.
    /// </summary>
    UNKNOWN = -1,
    ENGLISH = 0,
    GERMAN = 1,
    FRENCH = 2,
    SPANISH = 3,
    ITALIAN = 4,
    RUSSIAN = 5,
    CHINESE = 6,
    KOREAN = 7,
    JAPANESE = 8,
    CHINESE_2 = 9,
    ALL = 10,
}

public enum LECTURER
{
    NO = -1,
    PEAS = 0,
    PEPPER = 1,
    SUNLOWER = 2,
    FROG = 3,
    EGGPLANT = 4,
    CARROT = 5,
    TOTAL = 6,
}

public enum LISTENER_1
{
    NO = -1,
    CORN = 0,
    CUCUMBER = 1,
    EGGPLANT = 2,
    PEPPER = 3,
    PUMPKIN = 4,
    TOMATO = 5,
    TOTAL = 6,
}

/// <summary>
/// PEPPER is 2 here, 3 in LISTENER_1 and 1 in LECTURER, so the same vegetable cannot be matched
/// across these enums by number.
/// </summary>
public enum LISTENER_2
{
    NO = -1,
    CORN = 0,
    CUCUMBER = 1,
    PEPPER = 2,
    TOMATO = 3,
    TOTAL = 4,
}

public enum PILOT_ANIM
{
    NO = -1,
    MOVE = 0,
    ATTACK = 1,
    DEATH_START = 2,
    DEATH_LOOP = 3,
    ALL = 4,
}

public enum PILOT_PHASE
{
    NO = -1,
    MOVE = 0,
    /// <summary>
    /// DESCENT is 1, the number of ATTACK in PILOT_ANIM, and ESCAPE is 4, the number of ALL there.
    /// Only MOVE, DEATH_START and DEATH_LOOP match by both name and number across the two enums.
    /// </summary>
    DESCENT = 1,
    DEATH_START = 2,
    DEATH_LOOP = 3,
    ESCAPE = 4,
}

public enum PLANT_PHASE
{
    NO = -1,
    IDLE = 0,
    AIM_START = 1,
    AIM_LOOP = 2,
    ATTACK = 3,
    ATTACK_LOOP = 4,
    ATTACK_END = 5,
    RELOAD_START = 6,
    RELOAD_LOOP = 7,
    RELOAD_END = 8,
    VICTORY = 9,
    ALL = 10,
}

public enum PLANT_TYPE
{
    /// <summary>
    /// NONE is 0, so default(PLANT_TYPE) means no plant. TOTAL is 10 and counts NONE and ERROR
    /// along with the plants.
    /// </summary>
    NONE = 0,
    PEAS = 1,
    PUMPKIN = 2,
    TOMATO = 3,
    CUCUMBER = 4,
    PEPPER = 5,
    CORN = 6,
    ERROR = 7,
    SUNFLOWER_AG = 8,
    EGGPLANT = 9,
    TOTAL = 10,
}

public enum PLATE_PHASE
{
    NO = -1,
    THROW = 0,
    STAY = 1,
}

public enum PLATFORM
{
    /// <summary>
    /// UNKNOWN is -1 while AndroidPlayMarket is 0, so an unassigned PLATFORM reads as
    /// AndroidPlayMarket, not UNKNOWN.
    /// </summary>
    UNKNOWN = -1,
    AndroidPlayMarket = 0,
    AndroidChina = 1,
    AndroidAlternative = 2,
    AndroidAmazone = 3,
    iOS = 4,
    Metro = 5,
    Mac = 6,
    Mac_NoShop = 7,
    Win = 8,
    WindowsPhone = 9,
}

public enum PRIORITY
{
    NO = -1,
    INTERFACE = 0,
    BONUS = 1,
    EMENY = 2,
    PLANT = 3,
    ALL = 4,
}

public enum PUMPKIN_SOUND
{
    JUMP_START = 0,
    JUMP_END = 1,
}

public enum PaymentMethod
{
    /// <summary>
    /// SMS is 0 and there is no empty member, so an unassigned PaymentMethod reads as SMS.
    /// </summary>
    SMS = 0,
    GOOGLE_APP_IN = 1,
    PAYPAL = 2,
    AMAZON = 3,
    SAMSUNG = 4,
}

public enum PaymentState
{
    /// <summary>
    /// UNDEFINED is 0, so a fresh PaymentState starts undefined.
    /// </summary>
    UNDEFINED = 0,
    MONEY_CHARGED = 1,
    PURCHASE_CONFIRMED = 2,
    UNABLE_TO_RECEIVE_CONFIRM = 3,
    CANCELLED = 4,
    REFUNDED = 5,
    FAILED = 6,
}

public enum ROCKET_PHASE
{
    NO = -1,
    STAY = 0,
    FLY = 1,
}

public enum SHOP_ITEM
{
    /// <summary>
    /// UNKNOWN is -1. ALL is 36, the count of SUNFLOWER_1 through DOUBLE.
    /// </summary>
    UNKNOWN = -1,
    SUNFLOWER_1 = 0,
    SUNFLOWER_2 = 1,
    TOMATO_1 = 2,
    TOMATO_2 = 3,
    PUMPKIN_1 = 4,
    PUMPKIN_2 = 5,
    PEAS_1 = 6,
    PEAS_2 = 7,
    CUCUMBER_1 = 8,
    CUCUMBER_2 = 9,
    CORN_1 = 10,
    CORN_2 = 11,
    PEPPER_1 = 12,
    PEPPER_2 = 13,
    FIRS_AID = 14,
    FIRS_AIDx3 = 15,
    UNTOUCHABLE = 16,
    UNTOUCHABLEx3 = 17,
    TOTAL_ANNIHILATION = 18,
    TOTAL_ANNIHILATIONx3 = 19,
    PACK = 20,
    COINS_10 = 21,
    COINS_22 = 22,
    COINS_52 = 23,
    COINS_70 = 24,
    COINS_200 = 25,
    UPGRADE_ALL = 26,
    ADD_DAMAGE = 27,
    COINS_FREE = 28,
    COINS_FACEBOOK = 29,
    COINS_TWITTER = 30,
    MEDAL_5 = 31,
    MEDAL_15 = 32,
    MEDAL_50 = 33,
    RESTORE = 34,
    DOUBLE = 35,
    ALL = 36,
}

public enum TEXT_ID
{
    /// <summary>
    /// NO is -1. ALL is 134, the count of TEST_1 through SMASHTHEMALL, so an array indexed by every
    /// TEXT_ID from 0 needs 134 entries.
    /// </summary>
    NO = -1,
    TEST_1 = 0,
    TEST_2 = 1,
    PLAY_BUTTON = 2,
    BUY_BUTTON = 3,
    SHOP_HEADER = 4,
    ACHIEV_HEADER = 5,
    ACHIEV_POPUP_HEADER = 6,
    COINS_POPUP_HEADER = 7,
    HARD_POPUP_HEADER = 8,
    CHARGES_POPUP_HEADER = 9,
    CREDITS_HEADER = 10,
    WIN_LOSE_HEADER = 11,
    PURCHASE_HEADER = 12,
    PURCHASE_NOW_HEADER = 13,
    SUCCESS_HEADER = 14,
    NOT_ENOUGH_CAPTION = 15,
    NOT_ENOUGH_TEXT = 16,
    ACHIEV_POPUP_TEXT = 17,
    HARD_POPUP_TEXT = 18,
    REWARD = 19,
    SCORE = 20,
    PROC_REQUEST = 21,
    PROC_REQUEST_FAIL = 22,
    PROC_REQUEST_SUCCESS = 23,
    PAUSE = 24,
    POPUP_RESTART_HEADER = 25,
    POPUP_RESTART = 26,
    POPUP_EXIT2MAIN_HEADER = 27,
    POPUP_EXIT2MAIN = 28,
    RATE_US = 29,
    MOVIE1 = 30,
    MOVIE4_1 = 31,
    MOVIE4_2 = 32,
    HINT = 33,
    HINT_0 = 34,
    HINT_1 = 35,
    HINT_2 = 36,
    HINT_3 = 37,
    HINT_4 = 38,
    PUSH_0 = 39,
    PUSH_1 = 40,
    PUSH_2 = 41,
    PROC_WAIT = 42,
    PROC_FAIL = 43,
    SHOP_TIME_HEADER = 44,
    SHOP_TIME_TEXT = 45,
    HINT_5 = 46,
    RATE = 47,
    LATER = 48,
    LOSER_CAPTION = 49,
    LOSER_TEXT = 50,
    LOCATION_EAST = 51,
    LOCATION_WEST = 52,
    LOCATION_NORTH = 53,
    LOCATION_SOUTH = 54,
    NOT_ENOUGH_TEXT_LITE = 55,
    FULLVERSION_LITE = 56,
    BANNER_1 = 57,
    BANNER_2 = 58,
    BANNER_3 = 59,
    POPUP_EXIT_HEADER = 60,
    POPUP_EXIT_TEXT = 61,
    PROPOSAL_CAPTION = 62,
    PROPOSAL_TEXT = 63,
    SOCIAL_DONE = 64,
    THANK_YOU = 65,
    THANK_YOU_TEXT = 66,
    THANK_YOU_TEXT_BREAKED = 67,
    CREDITS_TEXT = 68,
    OPEN = 69,
    SECRET_DESCRIPTION = 70,
    SECRET_TEXT = 71,
    SECRET_LOOT = 72,
    SECRET_WIN = 73,
    RESTORE_YES = 74,
    RESTORE_NO = 75,
    BUY_LIFE_CAPTION = 76,
    BUY_LIFE_TEXT = 77,
    BUY_LIFE_TIMER = 78,
    POPUP_RESTART_LIFE = 79,
    POPUP_EXIT2MAIN_LIFE = 80,
    OPEN_LOCATION_CAPTION = 81,
    OPEN_LOCATION_LABEL = 82,
    OPEN_LOCATION_OR = 83,
    FREE = 84,
    PAY = 85,
    VIDEO = 86,
    FB_NO_CONNECT_BUTTON = 87,
    FB_NO_PLACE = 88,
    FB_NO_NAME = 89,
    FB_YES_INVITE = 90,
    FB_SCORES_CAPTION = 91,
    FB_NO_INTERNET_MASSAGE = 92,
    LOCATION_NAME_1 = 93,
    LOCATION_NAME_2 = 94,
    LOCATION_NAME_3 = 95,
    LOCATION_NAME_4 = 96,
    ADS_NO_DATA = 97,
    PUSH_LIFE_0 = 98,
    PUSH_LIFE_1 = 99,
    PUSH_LIFE_2 = 100,
    LIFE_LOST = 101,
    CONTINUE_GAME = 102,
    DISCOUNT_PARTIAL = 103,
    DISCOUNT_COMPLETE = 104,
    DISCOUNT_GROUP = 105,
    DISCOUNT_PACK = 106,
    DISCOUNT_COINS = 107,
    DISCOUNT_INCLUDE = 108,
    DISCOUNT_INCLUDE_PURCHASED = 109,
    DISCOUNT_CONGRATULATIONS = 110,
    TEMP_CAPTION = 111,
    TEMP_DESCRIPTION_SHOW = 112,
    TEMP_DESCRIPTION_BUY = 113,
    LOADING = 114,
    CANCEL = 115,
    NOT_ENOUGH_MEDAL_CAPTION = 116,
    NOT_ENOUGH_MEDAL_TEXT = 117,
    HOT_DEALS_CAPTION = 118,
    HOT_DEALS_UPGRADE_2 = 119,
    HOT_DEALS_UPGRADE_3 = 120,
    HOT_DEALS_UNTOUCHABLE = 121,
    HOT_DEALS_FIRSTAID = 122,
    HOT_DEALS_AIRSTRIKE = 123,
    HOT_DEALS_MONEY_1 = 124,
    HOT_DEALS_MONEY_2 = 125,
    HOT_DEALS_MONEY_3 = 126,
    AVAILABLE_FROM = 127,
    GOT_COINS = 128,
    RELOAD = 129,
    ATTACKATTACK = 130,
    COMETOME = 131,
    GETHELP = 132,
    SMASHTHEMALL = 133,
    ALL = 134,
}

public enum UPGRADE_ENTITY
{
    /// <summary>
    /// Orders plants differently from PLANT_TYPE: TOMATO is 1 here and 3 there, and PEAS is 3 here
    /// and 1 there. Converting between the two therefore needs a name-by-name mapping, not a cast.
    /// ALL is 8 and counts FERTILIZER.
    /// </summary>
    SUNFLOWER = 0,
    TOMATO = 1,
    CORN = 2,
    PEAS = 3,
    CUCUMBER = 4,
    PUMPKIN = 5,
    PEPPER = 6,
    FERTILIZER = 7,
    ALL = 8,
}

public enum ZOMBOPOLEON_PHASE
{
    /// <summary>
    /// NO is -1, so an unassigned ZOMBOPOLEON_PHASE reads as RELOAD_START. ALL is 13, the count of
    /// RELOAD_START through RETIRE.
    /// </summary>
    NO = -1,
    RELOAD_START = 0,
    RELOAD_LOOP = 1,
    RELOAD_END = 2,
    SPECIAL_1 = 3,
    SPECIAL_2 = 4,
    ATTACK_MISS_START = 5,
    ATTACK_MISS_END = 6,
    ATTACK_1_START = 7,
    ATTACK_1_END = 8,
    ATTACK_2_START = 9,
    ATTACK_2_END = 10,
    DEATH = 11,
    RETIRE = 12,
    ALL = 13,
}
