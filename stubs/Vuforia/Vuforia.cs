// Stand-in for the Vuforia AR SDK: trackables and their event handlers, the behaviours' base classes and
// the camera device. Not Vuforia: there is no camera; the host sets a card's status when it is seen or lost.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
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

        // As the running tracker does, a new handler hears the current status at once.
        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
            handler.OnTrackableStateChanged(CurrentStatus, CurrentStatus);
        }

        public void OnTrackerUpdate(Status newStatus)
        {
            Status previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (var handler in handlers.ToList())
            {
                try { handler.OnTrackableStateChanged(previous, newStatus); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class ImageTargetAbstractBehaviour : TrackableBehaviour { }
    public class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
    public class CloudRecoAbstractBehaviour : MonoBehaviour { }
    public class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public class DeviceTrackerAbstractBehaviour : MonoBehaviour { }
    public class DigitalEyewearAbstractBehaviour : MonoBehaviour { }
    public class HideExcessAreaAbstractBehaviour : MonoBehaviour { }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }
        public static CameraDevice Instance { get; } = new CameraDevice();
        // There is no camera to focus: the mode is accepted.
        public bool SetFocusMode(FocusMode mode) => true;
    }
}
