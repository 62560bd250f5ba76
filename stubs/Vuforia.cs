// Stand-in for Vuforia, the camera and image-target tracker: the camera device (direction, torch)
// and the trackable side that a page handler registers with. The host changes a page's status.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public class CameraDevice
	{
		public enum CameraDirection { CAMERA_BACK, CAMERA_FRONT }

		public static CameraDevice Instance { get; } = new CameraDevice();

		CameraDirection direction = CameraDirection.CAMERA_BACK;
		public bool torch { get; private set; }

		public bool Init(CameraDirection cameraDirection)
		{
			direction = cameraDirection;
			return true;
		}

		public bool Deinit() { return true; }
		public bool Start() { return true; }
		public bool Stop() { return true; }
		public CameraDirection GetCameraDirection() { return direction; }

		public bool SetFlashTorchMode(bool on)
		{
			torch = on;
			return true;
		}
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public string TrackableName { get; set; }
		public Status CurrentStatus { get; private set; } = Status.NOT_FOUND;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		/// <summary>The camera finds or loses the page: every registered handler hears it.</summary>
		public void SetStatus(Status newStatus)
		{
			Status previous = CurrentStatus;
			CurrentStatus = newStatus;
			foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
		}
	}
}
