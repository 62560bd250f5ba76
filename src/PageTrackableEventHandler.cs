using UnityEngine;
using Vuforia;

/// <summary>
/// Sits on each page's image target. A page found by the camera selects its scene by the page's
/// name and marks the model tracked; losing a found page clears the mark.
/// </summary>
public class PageTrackableEventHandler : MonoBehaviour, ITrackableEventHandler {

	private TrackableBehaviour mTrackableBehaviour;

	void Start () {
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		mTrackableBehaviour.RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
		if (IsFound(newStatus)) {
			GameServer._instance.SetGameSceneName(mTrackableBehaviour.TrackableName);
			Singletone.Instance.flagModelTracked = true;
		} else if (IsFound(previousStatus)) {
			// Only a page that was found can be lost, so another page still in view keeps the mark.
			Singletone.Instance.flagModelTracked = false;
		}
	}

	bool IsFound(TrackableBehaviour.Status status) {
		return status == TrackableBehaviour.Status.DETECTED
			|| status == TrackableBehaviour.Status.TRACKED
			|| status == TrackableBehaviour.Status.EXTENDED_TRACKED;
	}
}
