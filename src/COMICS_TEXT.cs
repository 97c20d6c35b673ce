/// <summary>
/// Comic-book words popped up over hits by ComicsText.Appearance.
/// </summary>
public enum COMICS_TEXT {
	POW = 0,
	BANG = 1,
	BOOM = 2,
	SPLAT = 3,
}
