/// <summary>
/// The extra-life offer (GameMenu.additionalLifeMenu): Back refuses it, as its No button does.
/// </summary>
public class AdditionalLifeMenu : BaseMenu
{
	public override void ClickBackButton()
	{
		GameMenu.RefuseAdditionalLife();
	}
}
