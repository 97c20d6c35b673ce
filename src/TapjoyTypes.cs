/// <summary>
/// Declares the ITapjoyEvent callbacks, each handed the TapjoyEvent it concerns together with a
/// result flag, error text, status number or request. Also declares enums for display ad sizes and
/// view types, numbered from 0.
/// </summary>
public interface ITapjoyEvent
{
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
    void ContentDidAppear(TapjoyEvent tapjoyEvent);
    void ContentDidDisappear(TapjoyEvent tapjoyEvent);
    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}

public enum TapjoyDisplayAdSize
{
    SIZE_320X50 = 0,
    SIZE_640X100 = 1,
    SIZE_768X90 = 2,
}

public enum TapjoyViewType
{
    OFFERWALL = 0,
    FULL_SCREEN_AD = 1,
    VIDEO_AD = 2,
}
