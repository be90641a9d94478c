/*
 * Links one Vuforia trackable to the game. Start turns on continuous autofocus and registers this
 * component with the TrackableBehaviour on the same object, if one exists. The statuses DETECTED,
 * TRACKED and EXTENDED_TRACKED count as found; every other status counts as lost. Found and lost
 * enable or disable all child renderers and colliders, including inactive ones. Both also set the
 * static Controller.isTrack and TrackName and pass this object's name on to Controller and
 * UIHandler.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
namespace Vuforia
{
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        /// <summary>
        /// Both are looked up in Start, so a Controller and a UIHandler must exist in the scene
        /// before tracking events arrive.
        /// </summary>
        Controller controller;
        UIHandler uiHandler;

        #region PRIVATE_MEMBER_VARIABLES

        TrackableBehaviour mTrackableBehaviour;

        #endregion // PRIVATE_MEMBER_VARIABLES

        /// <summary>
        /// Static, so it holds the name of whichever trackable changed state last, whether found or
        /// lost.
        /// </summary>
        public static string TrackName;
        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            controller = FindObjectOfType<Controller>();
            uiHandler = FindObjectOfType<UIHandler>();
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour nothing is registered, and this handler receives no
            // events.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS



        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
                
            }
            else
            {
                OnTrackingLost();
            }
        }

        #endregion // PUBLIC_METHODS



        #region PRIVATE_METHODS

        void OnTrackingFound()
        {
            // Only objects tagged "bird" change controller.Bird: true when found, false when lost.
            if(this.transform.tag=="bird")
            {   
                controller.Bird=true;
            }

            Controller.isTrack = true;
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }
            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            TrackName = mTrackableBehaviour.TrackableName;
            // Controller handles the found model before UIHandler refreshes its buttons.
            controller.TargetFound(this.gameObject.name);
            uiHandler.TrackFound();
        }


        void OnTrackingLost()
        {
            if(this.transform.tag=="bird")
            {
                controller.Bird=false;
            }

            Controller.isTrack = false;
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }
            // Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }
            TrackName = mTrackableBehaviour.TrackableName;
            // On loss the order is reversed: the name goes to tempModelName and the UI hides its
            // buttons before Controller.TargetLost runs.
            controller.tempModelName=this.gameObject.name;
            uiHandler.TrackLost();
            controller.TargetLost(this.gameObject.name);
        }

        #endregion // PRIVATE METHODS
    }
}
