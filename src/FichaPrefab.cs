/*
 * Unity component that stores a piece id and listens for tap gestures on its own game object.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;


public class FichaPrefab:MonoBehaviour
{
	public int idFicha;

	private void Start ()
	{
		// Without a TapGesture on this object, no handler is registered.
		if(GetComponent<TapGesture>()!=null){
			GetComponent<TapGesture>().StateChanged += HandleTapStateChanged;

		}
		
	}
	
	private void Update ()
	{
		if(AppScript.appMode == AppMode.Game){
		}
	}
	
	private void HandleTapStateChanged(object sender, GestureStateChangeEventArgs e)		
	{
		if (e.State == Gesture.GestureState.Ended) {
		} 
	}
	

}
