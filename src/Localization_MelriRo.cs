/// <summary>
/// The game's name for Localization; its static members are reached through this name too.
/// </summary>
public class Localization_MelriRo : Localization {
}
