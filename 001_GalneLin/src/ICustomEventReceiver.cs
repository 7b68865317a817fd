/*
 * Defines the contract for objects that receive named events with a Vector3 origin, plus
 * subscription checks and register and unregister calls.
 */
using UnityEngine;

public interface ICustomEventReceiver
{
	void CheckForIllegalCustomEvents();

	void ReceiveEvent(string customEventName, Vector3 originPoint);

	bool SubscribesToEvent(string customEventName);

	void RegisterReceiver();

	void UnregisterReceiver();
}
