/*
 * Holds the shared settings chosen before play.
 */
using UnityEngine;

public class gameSetup : MonoBehaviour {
public static int clipSize = 2;
public static int diff = 1;
public static string gameMode = "DTL";

/// <summary>
/// A diff other than 1 or 2 leaves accuracy and clip size unchanged but still reloads.
/// </summary>
public static void settings(){
	switch (diff){
		case 1: 
			aim.accuracy = 0.2f;
			ammoScript.clipSize = 8;
			break;
		case 2: 
			aim.accuracy = 0.1f;
			ammoScript.clipSize = 2;
			break;
		}
		ammoScript.clips = 1;
		ammoScript.Reload();
		ammoScript.showAmmo = true;
	}

public void Update () {

if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)){
	Application.LoadLevel(0);
	}
}
}
