/// <summary>
/// Declares enumerations for the ad, social, leaderboard and speech plugins, each with explicit
/// numbers. Where 0 is a member, an unassigned field reads as that member: None for
/// FacebookSessionDefaultAudience and OK for SHOW_ERROR.
/// </summary>
public enum FacebookSessionDefaultAudience
{
    None = 0,
    OnlyMe = 1,
    Friends = 2,
    Everyone = 3,
}

public enum FacebookSessionLoginBehavior
{
    SSO_ONLY = 0,
    SSO_WITH_FALLBACK = 1,
    SUPPRESS_SSO = 2,
}

public enum GPGLeaderboardTimeScope
{
    /// <summary>
    /// Has no member numbered 0, so default(GPGLeaderboardTimeScope) is a value that none of its
    /// names match.
    /// </summary>
    Unknown = -1,
    Today = 1,
    ThisWeek = 2,
    AllTime = 3,
}

public enum GPGQuestMilestoneState
{
    NotCompleted = 0,
    CompletedNotClaimed = 1,
    Claimed = 2,
}

public enum GPGQuestState
{
    Upcoming = 0,
    Open = 1,
    Accepted = 2,
    Completed = 3,
    Expired = 4,
    Failed = 5,
}

public enum GPGToastPlacement
{
    Top = 0,
    Bottom = 1,
    Center = 2,
}

public enum GameCirclePopupLocation
{
    BOTTOM_LEFT = 0,
    BOTTOM_CENTER = 1,
    BOTTOM_RIGHT = 2,
    TOP_LEFT = 3,
    TOP_CENTER = 4,
    TOP_RIGHT = 5,
}

public enum LeaderboardScope
{
    GlobalAllTime = 0,
    GlobalWeek = 1,
    GlobalDay = 2,
    FriendsAllTime = 3,
}

public enum MoPubAdPlacement
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    Centered = 3,
    BottomLeft = 4,
    BottomCenter = 5,
    BottomRight = 6,
}

public enum TTSQueueMode
{
    Flush = 0,
    Add = 1,
}

public enum VungleAdOrientation
{
    AutoRotate = 0,
    MatchVideo = 1,
}

public enum VungleGender
{
    /// <summary>
    /// None is -1 while Male is 0, so an unassigned VungleGender reads as Male.
    /// </summary>
    None = -1,
    Male = 0,
    Female = 1,
}

public enum SHOW_ERROR
{
    OK = 0,
    NO_CALLBACK = 1,
    PREVIOUS_PROCESSING = 2,
    INCORRECT_PARAMETERS = 3,
    NOT_IPHONE = 4,
}
