/// <summary>
/// The achievements got in the level (GameMenu.gotAchievementMenu): Back closes it as its OK
/// button does, and the result follows.
/// </summary>
public class GotAchievementMenu : BaseMenu
{
	public override void ClickBackButton()
	{
		GameMenu.CloseGotAchievement();
	}
}
