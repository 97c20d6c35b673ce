// Stand-in for the Tapjoy plug-in: the event types ITapjoyEvent names; nothing in the game calls them.
public class TapjoyEvent {
}

public class TapjoyEventRequest {
}
