using UnityEngine;

using static Football;

public class Game_NotificationsPoster : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// True only in the frame a key or button goes down, so each press posts BEGIN once.
		if (Input.anyKeyDown) {
			Game_NotificationsManager.Notifications.PostNotification (Game_State.BEGIN);
		}
	}
}
