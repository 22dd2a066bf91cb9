/*
 * Subscribes an empty OnNotification handler to the shared notification manager on Start.
 */
using UnityEngine;

public class Game_NotificationsListener : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Game_NotificationsManager.Notifications.AddListener (OnNotification);
	}

	public void OnNotification(Football.Game_State state, int Param = 0) {
	}
}
