/// <summary>
/// OK is 0, so a default AM_INIT_ERROR reports success.
/// </summary>
public enum AM_INIT_ERROR {
	OK = 0,
	NOT_SUPPORTED = 1,
	WAS_INIT = 2,
	INITIALIZING = 3,
}
