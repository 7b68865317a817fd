// Stand-in for the Tapjoy ads package: the event types the game's ITapjoyEvent handlers take.
// No ad is requested or shown.
public class TapjoyEvent
{
}

public class TapjoyEventRequest
{
}
