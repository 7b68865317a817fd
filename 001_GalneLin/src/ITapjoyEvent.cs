/// <summary>
/// Callback contract that takes the TapjoyEvent concerned and covers send success or failure,
/// content readiness with an int status, appearance, disappearance and action requests.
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
