/// <summary>
/// OK is 0, so a default AM_BUY_ERROR reports success.
/// </summary>
public enum AM_BUY_ERROR {
	OK = 0,
	WASNT_INIT = 1,
	NO_CALLBACK = 2,
	NOT_PREVIOUS_COMPLETE = 3,
	CANT_MAKE_PAYMENTS = 4,
}
