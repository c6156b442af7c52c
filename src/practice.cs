using UnityEngine;
using System.Collections;

[System.Serializable]
public class practice : MonoBehaviour {

	public Rigidbody projectile;		//The clay
	public static int totalClays;		//Used to save highscore at game over and to display it on screen
	public int countDown = 30;			//num of clays left in round
	public float startTime;				//Level time
	
	private bool nextClay = false;
	
	public GameObject[] trapArray;			//Used to fire clays in different directions
	public GameObject trap;					//Clay relases from trap
	public bool timer = false;
	
	public static bool gameOver = false;		//When this = true, Game over Screen is called
	public static bool gameOverWait = false;	//Wait to 2 seconds to display popup
	
	public GUISkin mySkin;
	
	/*
	 * Misceeallaneous
	 */
	public float speed = 5.4f;			//Clay speed 
	public int randomRest = 5;			//Ranadom time between shots.
	public float wait = 1f;
	public float[] clips;
	private float[] addTime = new float[4];
	public bool reloading = false;		//bool to stop reloding before gun has been reloaded

	/*
	 * For aiming
	 */
	public float diff = 3;
	
	/*
	 * For Auto Reload
	 */
	private float lastTapTime = -1;
	private float tapTime = -1;
	private float doubleTapTheshold = 0.3f;
	private bool startDoubleTap = false;
	
	/*
	 * Start game off
	 */
	private bool start = true;
	
	/*
	 * Used for defining GUI areas
	 */
	private float groupHeight;
	private float groupWidth;
	private float offsetX;
	private float offsetY;
	
	public static int arcadeHighScore;
	
	private Rect levelRect;
	private Rect countRect;
	private Rect targetRect;
	
	// Use this for initialization
	public virtual void Start () {
		/*
		 * Set up everything for start of round
		 */
		start = true;
		timer = false;
		gameOver = false;
		gameOverWait = false;
		nextClay = false;
		reloading = false;
		countDown = 30;
		totalClays = 0;
		// Start resets every static flag, because statics keep their values across scene reloads
		// such as Restart.
		aim.accuracy = 0.2f;
		ammoScript.clipSize = 8;
		// Reload runs with one clip so the gun starts full, then clips is set to 2 for the round.
		ammoScript.clips = 1;
		ammoScript.Reload();
		ammoScript.showAmmo = true;
		ammoScript.clips = 2;
		aim.canShoot = false;
		aim.aimOnly = false;
		
		/*
		 * GUI areas for counter
		 */
		groupHeight = Screen.height;
		groupWidth = Screen.width * 0.5f;
		offsetX = Screen.width * 0.1f;
	    offsetY = Screen.height * 0.1f;	
		levelRect = new Rect(10, 15, 50,25);
		countRect = new Rect(groupWidth*2 - 100, 10, 100,25);
		targetRect = new Rect(groupWidth*2 - 75, 15, 60,50);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		/*
		 * Auto Reload Gun check
		 */
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				lastTapTime = tapTime;
				tapTime = Time.time;
		
				//If time between taps is within the threshold, it is a double tap
				if(!((tapTime - lastTapTime) > doubleTapTheshold)) {
					startDoubleTap = true;
				}
				else
					startDoubleTap = false;
			}
	 		
			if(Input.GetTouch(0).phase == TouchPhase.Ended && startDoubleTap){
				// The second tap must also be released within 0.3 seconds of touching down, or no
				// reload happens.
				if((Time.time - tapTime) > doubleTapTheshold) {
				}
				else
					if(ammoScript.ammo < ammoScript.clipSize && !start && !reloading) {
						aim.aimOnly = true;
						StartCoroutine(Reload());
						// Set straight after the coroutine starts, because the coroutine runs only
						// until its first wait and does not clear it until it finishes.
						reloading = true;
					}
		 	}
	 	}	
	}
		
	/*
	 * Reload ammount based on rounds in the clip
	 */
	public virtual IEnumerator Reload() {
		// About 0.9 seconds in all, with the sound played twice; the gun stays in aimOnly until
		// the end.
		yield return new WaitForSeconds(0.2f);
		if(mainMenu.sound)
		audio.Play();
		yield return new WaitForSeconds(0.5f);
		if(mainMenu.sound)
		audio.Play();
		yield return new WaitForSeconds(0.2f);
		
		ammoScript.Reload();
		ammoScript.clips = 1;
		aim.aimOnly = false;
		reloading = false;
	}
	
	/*
	 * Set off a clay from random trap placement
	 */
	public virtual IEnumerator Pull() {
			int angle = Random.Range(-10,10);				//Traps will vary angle in relation to where they are looking
			// The index is drawn from 0 to 5, so trapArray needs at least six entries.
			trap = trapArray[Random.Range(0,6)];
			// The trap is turned by a random angle to aim the clay, then turned back in reverse
			// order so its rest pose does not drift.
			trap.transform.Rotate(Vector3.up, angle);
			trap.transform.Rotate(Vector3.right, angle * 0.2f);
			Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(projectile, trap.transform.position, transform.rotation);
			// The clay is spawned with this object's rotation, but flies along the turned trap's
			// forward axis.
			instantiatedProjectile.velocity = trap.transform.forward * speed;
			trap.transform.Rotate(Vector3.right, (0-angle) * 0.2f);
			trap.transform.Rotate(Vector3.up, 0-angle);
			
			// Records the launch time for the aim spread.
			AddTime();
			
			wait = Random.Range(0.3f,2);		
			yield return new WaitForSeconds (wait);
			// Lets FixedUpdate launch the next clay, so only one Pull runs at a time.
			nextClay = true;
	}
	
	/*
	 * Called from aim script if you miss a clay
	 */
	public virtual void Missed() {
		
	}
	
	/*
	 * Called from aim script if you hit a clay
	 */
	public virtual void Hit() {
		totalClays++;
		// Each hit also takes one second off the displayed time.
		countDown --;
	}
	
	// Called at a fixed rate
	public virtual void FixedUpdate () {
		
		if(countDown > 0 && nextClay) {
			nextClay = false;
			StartCoroutine(Pull());
		}
		
		// Forces a reload on an empty clip, with the same start and reloading guards as the double
		// tap.
		if((ammoScript.ammo == 0) && !start && !reloading){
			StartCoroutine(Reload());
			reloading = true;
		}
		
		if(timer && countDown > 0)
			countDown = (int)(30 - (Time.time - startTime));
		else
		if(countDown < 1) {
			nextClay = false;
			StartCoroutine(GameOver());
		}
	}
	
	/*
	 * Wait to display game over.
	 */
	public virtual IEnumerator GameOver() {
		ammoScript.showAmmo = false;
		aim.canShoot = false;
		gameOverWait = true;
		// Ammo and shooting are switched off at once, but the score screen only appears after 2
		// seconds.
		yield return new WaitForSeconds(2);
		gameOverWait = false;
		gameOver = true;
	}
	
	public virtual void OnGUI() {	
		GUI.skin = mySkin;		
		GUI.Label(countRect, "" + countDown, "font");
		GUI.Label(levelRect,""+totalClays, "font");
				
		if(start) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), "");
			GUILayout.BeginArea(new Rect(Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.height * 0.6f));				
			GUILayout.Label("Practice - Aim by touching the gun and moving it around the screen. To fire tap the screen while still touching the gun. See how many clays you can shoot in 30 seconds");
			GUILayout.EndArea();
			if(GUI.Button(new Rect(groupWidth-50,offsetY * 1.5f, 100, 50), "Start")){
				timer = true;
				start = false;
				nextClay = true;
				aim.canShoot = true;
				startTime = Time.time;
			}
		}

		if(gameOver) {
			GUI.skin = mySkin;	
				GUI.Box(new Rect(0,0,Screen.width,Screen.height), "");
				GUILayout.BeginArea(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.5f));
				GUILayout.Label("Your score " + totalClays);
				if (GUILayout.Button ("Main Menu"))
					Application.LoadLevel(0);
				if (GUILayout.Button ("Restart"))
					Application.LoadLevel(5);
				GUILayout.EndArea();
		}
	}

	public virtual void AddTime(){
		float total=0;
		// Keeps the last four launch times, newest first.
		addTime[3] = addTime[2];
		addTime[2] = addTime[1];
		addTime[1] = addTime[0];
		addTime[0] = Time.time;		
		
		for(int i = 0 ;i < 3; i++) {
			// The three gaps add up to addTime[0] minus addTime[3]. For launches at 10, 11.5, 12
			// and 14, diff becomes 4. For the first three launches the empty slots count as zero.
			total += addTime[i] - addTime[i + 1];
		}		
		diff = total;
	}
	
	public virtual void Main() {
	}
}
