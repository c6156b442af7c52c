using UnityEngine;
using System.Collections;

[System.Serializable]
public class skeetScript : MonoBehaviour {

	public Rigidbody projectile;

	public float claySpeed;			//Clay speed 
	public float height;			//Max height of clay

	public GameObject highTrap;		//The two trap locations
	public GameObject lowTrap;
	public Camera cam;				//The main camera
	
	public Transform lookAt;		//A game object opbject for the camera to focus on (roughly center of screen)
	public int stand = 0;			//The stand were the shooter is standing in relation to the traps.

	public GUISkin mySkin;
	/*
	 * High scores for the 2 difficulty settings
	 */
	int easyScore = 0;
	public int hardScore = 0;
	
	public bool difficultyMenu = false;
	public Texture gameLabel;

	private int highScore = 0;		//The current highest score for current mode
	
	/// <summary>
	/// Starts at 2 for each pull, and every hit or miss takes one away.
	/// </summary>
	private int claysLeft;			//1st, 2st = how many clays left?, else which clay have you just missed?
	private int score;				//How many clays have you shot
	
	/// <summary>
	/// While true the pull button is shown, so clays are only launched on request.
	/// </summary>
	private bool pull = false;		//Quickly stops you firing and missing clays
	
	private bool endGame = false;
	
	private bool sepDone = false;
	
	
	/*
	 * General simultanious
	 */
	private bool simClays = false;			//See NewPostion() to see how positions are set out
	private bool simDone = false;
	/// <summary>
	/// One entry per stand, indexed as stand - 1.
	/// </summary>
	private bool[] simArray;				//Which stands fire clays simultaneously
	
	public virtual void Awake () {
		pull = false;
		stand = 0;
		endGame = false;
		difficultyMenu = true;
		gameSetup.gameMode = "Skeet";
		LoadScores();
	}

	public virtual void StartGame(){
		NewPostion();
		pull = true;
		score = 0;
		claysLeft = 2;	
		ammoScript.clips = 1;
		ammoScript.Reload();
		ammoScript.showAmmo = true;
		aim.canShoot = true;
		aim.aimOnly = true;
	}

	
	// Update is called once per frame
	public virtual void Update () {	
	}
	
	/*
	 *Set up camera position of next stand
	 */
	public virtual void NewPostion() {
		// Stands go from 1 to 8; the call after stand 8 ends the game instead.
		if(stand <= 7) {
			stand++;
			// Each stand needs a child of SkeetPositions named with its number.
			GameObject go = GameObject.Find("SkeetPositions/"+stand);			
			cam.transform.position = go.transform.position;			
			cam.transform.LookAt(lookAt);
			pull = true;
			sepDone = false;
			simDone = false;
			simClays = false;
		}
		else {
			endGame = true;
			aim.canShoot = false;
			print("end of round");
			//Save high score for this difficulty
			string key = ("Skeet" + gameSetup.diff);
			 // The best score for each difficulty is only overwritten when beaten. highScore keeps
			 // the earlier best for the end screen, and stays 0 on a first game.
			 if(PlayerPrefs.HasKey (key)) {
				 highScore = PlayerPrefs.GetInt(key);
				 if(highScore < score)
					 PlayerPrefs.SetInt(key,score);
			 }
			 else
				 PlayerPrefs.SetInt(key, score);
		}
	}
	
	public virtual void RoundOver() {
		aim.aimOnly = true;
		
		/*
		 * If this stand is completed simultaniously
		 */
		if(simClays)
			NewPostion();
		else if(simArray[stand-1]) {
			simClays = true;
			print("sim round");
			pull = true;
		}
		else
			NewPostion();	
	}
	
	public virtual void OnGUI() {	
		
		GUI.skin = mySkin;
		if(pull) {
			Rect pullRect = new Rect((Screen.width*0.5f)-50 ,50,100,50);
			if(GUI.Button(pullRect,"pull"))	
				StartCoroutine(Pull());
			// With more than one finger down, touches are also tested against the button, and the
			// first one on it pulls. Screen y is flipped to match GUI coordinates.
			if(Input.touchCount > 1) {
				for(int i = 0;i < Input.touchCount;i++) {
					Vector2 pos = Input.GetTouch(i).position;
					pos.y = Screen.height - pos.y;
					if(pullRect.Contains(pos)) {
						StartCoroutine(Pull());
						break;
					}
				}
			}
			
			GUILayout.Label("Stand: "+stand + "/8","alignLeft");
			if(simClays)
				GUILayout.Label("Clays: Simulatious","alignLeft");
				else
				GUILayout.Label("Clays: Indivual","alignLeft");
			if(stand < 5)
				GUILayout.Label("Clay Order: High House first","alignLeft");
			else
			GUILayout.Label("Clay Order: Low House first","alignLeft");
			GUILayout.Label("Score: " + score,"alignLeft");
		}

		if(endGame) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "");
			GUILayout.BeginArea(new Rect(Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.6f));
			GUILayout.Label("Your score " + score);
			GUILayout.Label("Previous Best " + highScore);
			if (GUILayout.Button ("Main Menu"))
				Application.LoadLevel(0);
			if (GUILayout.Button ("Restart"))
				Application.LoadLevel(1);
			GUILayout.EndArea();
		}
		
		if(difficultyMenu) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "");
			GUILayout.BeginArea(new Rect(Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.6f, Screen.height * 0.75f));
			GUILayout.Label(new GUIContent("Skeet - Uses two traps, a High and Low House. Depending on which stand, clays will be fired simultaniously or individually.", gameLabel), GUILayout.Width(Screen.width*0.5f), GUILayout.Height(Screen.height * 0.45f)); 
			GUILayout.BeginHorizontal();
			if (GUILayout.Button ("Easy")){
				// StartGame runs before the difficulty is set, so the first stand begins before
				// settings() is called.
				StartGame();
				difficultyMenu = false;
				gameSetup.diff = 1;
				gameSetup.settings();
			}
			GUILayout.Box(""+easyScore+"/25");
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			if (GUILayout.Button ("Hard")){
				StartGame();
				difficultyMenu = false;
				gameSetup.diff = 2;
				gameSetup.settings();
			}
			GUILayout.Box(""+hardScore+"/25");
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}

	}
	
	public virtual IEnumerator Pull() {
		// Pulling again resets the clay count and refills the gun.
		claysLeft = 2;			
		ammoScript.clips = 1;
		ammoScript.Reload();
		pull=false;
		yield return new WaitForSeconds (0.3f);
		aim.aimOnly = false;
		StartCoroutine(SkeetShoot());
	}
	
	public virtual void Missed() {
		claysLeft--;
		if( claysLeft == 0) {
			print("0 left");
			RoundOver();
		}
	}
	
	public virtual IEnumerator Hit() {

		claysLeft--;
		score++;
		if( claysLeft == 0) {
			print("0 left");
			// The one-second delay lets the last clay finish before moving stand; this only works
			// when Hit is started as a coroutine.
			yield return new WaitForSeconds (1);
			RoundOver();
		}
	}
	
	/*
	 * Shoot clays from traps.
	 * If simultaneous method it will fire 2 clays at the same time
	 * unless you have missed one and an individual clay must be fired
	 */
	public virtual IEnumerator SkeetShoot() {
		// Paired clays are 0.5 seconds apart, single clays 2 seconds apart.
		var wait = 0f;
		if(simClays)
			wait = 0.5f;
		else
			wait = 2;
		
		if(stand < 5) {
			FireHigh();
			yield return new WaitForSeconds(wait);
			FireLow();
		}
		else if(stand > 4 && stand <8) {
			FireLow();
			yield return new WaitForSeconds(wait);
			FireHigh();
		}
		else {
			FireLow();
			// Only one clay is thrown on stand 8, so the count is cut to one.
			claysLeft --;
		}
	}
	
	public virtual void FireHigh() {
		Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(projectile, highTrap.transform.position, transform.rotation);
		// High house clays travel toward +x, and the low house ones toward -x, 0.6 lower and 0.6
		// faster in z.
		instantiatedProjectile.velocity = new Vector3 (claySpeed, height, claySpeed + 2 + Random.Range(-0.5f,0.5f));
	}
	
	public virtual void FireLow () {
		Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(projectile, lowTrap.transform.position, transform.rotation);
		instantiatedProjectile.velocity = new Vector3 (-claySpeed, height - 0.6f, claySpeed+2.6f+ Random.Range(-0.5f,0.5f));
	}

		/*
	 * Load scores for 
	 * easy = 25/25
	 * hard = 25/25
	 */
	
	public virtual void LoadScores() {
		// This key is gameMode followed by 1, for example "Skeet1", which is the same key
		// NewPostion writes for easy.
		if(PlayerPrefs.HasKey(""+gameSetup.gameMode+1)) {
			easyScore = PlayerPrefs.GetInt(""+gameSetup.gameMode+1);
			Debug.Log(gameSetup.gameMode+1);
		}else {
			easyScore = 0;}	
		
		if(PlayerPrefs.HasKey("Skeet2")) {
			hardScore = PlayerPrefs.GetInt("Skeet2");
			Debug.Log("Skeet2");	
		}else {
			hardScore = 0;}	
	}
	
	public virtual void Main() {
		// simArray is only filled here.
		simArray = new bool[] { true, true, false, true, false, true, true, false };
	}
}
