// Stand-in for the TouchScript plug-in of Unity (tap gestures), with only the members that the
// game's scripts call; the player program ends a tap through SetState.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed }
    }

    public class TapGesture : Gesture
    {
        public event EventHandler<TouchScript.Events.GestureStateChangeEventArgs> StateChanged;

        /// <summary>Moves the gesture to a state and tells the listeners.</summary>
        public void SetState(GestureState state)
        {
            if (StateChanged != null)
                StateChanged(this, new TouchScript.Events.GestureStateChangeEventArgs(state));
        }
    }
}

namespace TouchScript.Events
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public TouchScript.Gestures.Gesture.GestureState State { get; private set; }

        public GestureStateChangeEventArgs(TouchScript.Gestures.Gesture.GestureState state) { State = state; }
    }
}
