using UnityEngine;

// Rounds in the gun of each shooting level; the levels set these statics and aim takes one round a shot.
public class ammoScript : MonoBehaviour {

	public static int ammo;				//Rounds in the gun
	public static int clipSize;			//Rounds a full gun holds
	public static int clips;			//Spare clips
	public static bool showAmmo;

	/*
	 * A full gun from one spare clip; with no clip left nothing changes
	 */
	public static void Reload() {
		if(clips > 0) {
			clips--;
			ammo = clipSize;
		}
	}

	public virtual void OnGUI() {
		if(showAmmo)
			GUI.Label(new Rect(10, Screen.height - 35, 100, 25), "Ammo " + ammo);
	}
}
