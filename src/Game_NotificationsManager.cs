/*
 * Keeps a list of callbacks that take a game state and an int, and calls each one in the order
 * added when PostNotification runs. Awake publishes the component through the static Notifications
 * field, so listeners that register before that find it null.
 */
using System.Collections.Generic;
using UnityEngine;


public class Game_NotificationsManager : MonoBehaviour {
	
	public delegate void ListenerDelegate( Football.Game_State state, int Param = 0 );
	public static Game_NotificationsManager Notifications;
	
	private List<ListenerDelegate> Listeners = new List<ListenerDelegate>();

	void Awake(){
		Notifications = GetComponent<Game_NotificationsManager> ();	
	}
	
	public void AddListener( ListenerDelegate Listener )
	{
		Listeners.Add (Listener);
	}
	
	public void RemoveListener( ListenerDelegate Listener )
	{
		Listeners.Remove (Listener);
	}
	
	public void PostNotification( Football.Game_State state, int Param = 0 )
	{
		for (int i = 0; i < Listeners.Count; i++)
			Listeners[i] (state, Param);
	}
	
	public void ClearListeners()
	{
		Listeners.Clear ();
	}
}
