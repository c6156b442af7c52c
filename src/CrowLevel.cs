using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CrowLevel : MonoBehaviour
{
	public static bool flyRight;

	public GUISkin mySkin;

	private int score;

	private bool startMenu;

	private bool start;

	private bool gameOver;

	private int highScore;

	public Texture crowImage;

	public virtual void Awake()
	{
		gameOver = false;
		startMenu = true;
		// Picked once per level load with even odds.
		flyRight = UnityEngine.Random.value >= 0.5f;
	}

	public virtual void Start()
	{
		//wait for the first shot to start flying birds
		start = true;

		aim.accuracy = 0.3f;
		//Set the clip size
		ammoScript.clipSize = 8;
		//reset score
		score = 0;

		// Shooting stays off until the Start button in OnGUI enables it.
		aim.canShoot = false;
		aim.aimOnly = false;

		//max clips
		ammoScript.clips = 3;
		//reload
		ammoScript.Reload();

		//Show the ammo
		ammoScript.showAmmo = true;
	}

	public virtual void Update()
	{
		// Ammo drops below the clip size set in Start only after the first shot, so the timer
		// starts then, and only once.
		if (start && ammoScript.ammo < ammoScript.clipSize)
		{
			start = false;
			StartCoroutine(Timer());
		}

		//If out of ammo, reload
		if (ammoScript.ammo == 0)
		{
			ammoScript.Reload();
		}

		//Quit the level and go back to the menu when escape is pressed
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	public virtual void Hit()
	{
		score++;
	}

	public virtual IEnumerator Timer()
	{
		yield return new WaitForSeconds(8);
		gameOver = true;
		aim.canShoot = false;
		if (PlayerPrefs.HasKey("crow"))
		{
			// highScore holds the stored best from before this round, so the game-over screen
			// shows the previous record; with no key saved it stays 0.
			highScore = PlayerPrefs.GetInt("crow");
			if (highScore < score)
			{
				//Put it in storage
				PlayerPrefs.SetInt("crow", score);
			}
		}
		else //If it hasn't got a high score yet
		{
			PlayerPrefs.SetInt("crow", score);
		}
	}

	public virtual void OnGUI()
	{
		//Main menu
		if (startMenu)
		{
			GUI.skin = mySkin;
			//Black background
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			GUILayout.BeginArea(new Rect(Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.6f));
			//The image of a bird
			GUILayout.Label(crowImage);
			GUILayout.Label("Shoot as many crows as you can. They will start to fly on your first shot.");
			if (GUILayout.Button("Start"))
			{
				aim.canShoot = true;
				startMenu = false;
			}
			GUILayout.EndArea();
		}

		//run out of time
		if (gameOver)
		{
			GUI.skin = mySkin;
			//Black background
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			GUILayout.BeginArea(new Rect(Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.6f));
			GUILayout.Label("You Got " + score + " Birds");
			GUILayout.Label("Previous Best " + highScore);
			if (GUILayout.Button("Main Menu"))
			{
				Application.LoadLevel(0);
			}
			if (GUILayout.Button("Restart"))
			{
				Application.LoadLevel(4);
			}
			GUILayout.EndArea();
		}
	}
}
