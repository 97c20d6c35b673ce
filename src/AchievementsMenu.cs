/// <summary>
/// The achievements screen.
/// </summary>
public class AchievementsMenu : BaseMenu
{
}
