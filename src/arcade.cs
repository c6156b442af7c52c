/*
 * Runs arcade mode. FixedUpdate launches a clay whenever nextClay is set, and Pull sets nextClay
 * again after a wait, so there is never more than one Pull pending from that loop. A clay that
 * lands sends Missed and costs a life, and Hit lowers countDown. When countDown runs out, levelUp
 * pauses play until the Pull button is used, and when lives run out, GameOver stores the best
 * score. OnGUI draws the heads-up display and the start, pull and end screens from the same flags.
 */
using System.Collections;
using UnityEngine;

public class arcade : MonoBehaviour {

public Rigidbody projectile;
public int lives = 5;
public static int totalClays;
public int countDown = 10;



private bool nextClay = false;
public GameObject[] trapArray;
public GameObject trap;
private bool levelup = false;

public static bool gameOver = false;
public static bool gameOverWait = false;
private int target = 10;
public static int level = 1;

public GUISkin mySkin;
public float speed = 5.4f;
public int randomRest = 5;
public float wait = 1.0f;
public float[] clips;
public float[] addTime = new float[4];

private Vector2 livesRect;


private bool test;

public float diff = 3;

private bool reloading = false;
private bool start = true;
	
		
private float groupHeight;
private float groupWidth;
	
private float offsetX;
private float offsetY;
	
 public static int arcadeHighScore;
 private Rect levelRect;
 private Rect lifeRect;
 private Rect lifeNumber;
 private Rect targetRect;
 private Rect button;
 private int angle;
 	
/// <summary>
/// Static fields keep their values across scene loads, so each one is reset here, including when
/// Restart reloads this scene.
/// </summary>
public void Start () {
	start = true;
	target = 10;
	gameOver = false;
	gameOverWait = false;
	nextClay = false;
	levelup = false;
	level = 1;
	countDown = 10;
	lives = 5;
	totalClays = 0;
	aim.accuracy = 0.25f;
	ammoScript.clipSize = 8;
	ammoScript.clips = 1;
	ammoScript.Reload();
	ammoScript.showAmmo = true;
	ammoScript.clips = 2;
	aim.canShoot = false;
	aim.aimOnly = false;
	reloading = false;
	
	groupHeight = Screen.height;
	groupWidth = Screen.width * 0.5f;
	
	offsetX = Screen.width * 0.1f;
	offsetY = Screen.height * 0.1f;
	
	targetRect = new Rect(groupWidth * 2 - 50, 35, 50,40);
	levelRect = new Rect(groupWidth * 2 - 100,10,100,25);
	lifeRect = new Rect (10,10,60,25);
	lifeNumber = new Rect(10,40,35,25);
	
	livesRect.x = Screen.width * 0.12f;
	livesRect.y = livesRect.x * 0.652f;
	button = new Rect(groupWidth-50,50,100,50);
	
	
}

public IEnumerator Reload () {
	yield return new WaitForSeconds (0.2f);
	if(mainMenu.sound)
	audio.Play();
	yield return new WaitForSeconds (0.4f);
	if(mainMenu.sound)
	audio.Play();
	yield return new WaitForSeconds (0.2f);
	ammoScript.Reload();
	ammoScript.clips = 1;
	reloading = false;
	aim.aimOnly = false;
	}
public IEnumerator CanShoot(){
	yield return null;
	aim.aimOnly = false;
	}
public void Update () {
	

	}
	
/// <summary>
/// The trap is yawed by angle, which is -12 to 11, and pitched by a fifth of that. The clay is
/// fired, then the two rotations are undone in reverse order so the trap returns to its rest pose.
/// </summary>
public IEnumerator Pull () {
	angle = Random.Range (-12, 12);
	trap = trapArray[Random.Range(0,6)];
	trap.transform.Rotate(Vector3.up, angle);
	trap.transform.Rotate(Vector3.right, angle * 0.2f);
	Rigidbody instantiatedProjectile = Instantiate (projectile, trap.transform.position, transform.rotation) as Rigidbody;
	instantiatedProjectile.velocity = trap.transform.forward * speed;
	
	trap.transform.Rotate(Vector3.right, (0 - angle) * 0.2f);
	trap.transform.Rotate(Vector3.up, (0 - angle));
	
	// If the last three launches took less than 1.5 s in total, for example on the first pull
	// where diff is 0.8, a fixed 1.7 s gap is used. When countDown equals randomRest, a 2 s rest
	// replaces the chosen wait.
	AddTime();
	if (diff < 1.5f)
		wait = 1.7f;
	else if (level < 4)
		wait = Random.Range(0.3f, 2f);
	else
		wait = Random.Range(0.2f, 1.5f);
	if (countDown == randomRest)
		wait = 2;
	yield return new WaitForSeconds(wait);
	if(!levelup)
		nextClay = true;
	}
/// <summary>
/// Levels 3 to 5 need level*4 hits and take clips from the clips array at level-1, so that array
/// needs at least five entries. From level 6, level-1 clips are given. For example, level 3 has
/// countDown 12 and randomRest of 6 minus a value from -3 to 3, giving 3 to 9.
/// </summary>
public void levelUp() {
	levelup = true;
	level++;
	lives = 5;
	ammoScript.clips = 1;
	ammoScript.Reload();
	if (level > 2 && level < 6) {
		countDown = level * 4;
		ammoScript.clips = (int)clips[level - 1];
	}
	else if (level > 5) {
		countDown = level * 4;
		aim.accuracy = 0.2f;
		ammoScript.clips = level - 1;
	}
	else {
		countDown = 10;
		ammoScript.clips = 2;
	}
	target = countDown;
	
	randomRest = (int)(countDown * 0.5f - Random.Range(-3,4));
	// Speed rises by 0.3 per level until it is no longer below 7.2, and after that it stays as it
	// is.
	if(speed < 7.2f){
	speed = 4.8f + level * 0.3f;
	Debug.Log("" + speed);
	}
}
public void Missed(){
	if(!levelup)
	lives --;
	}
public void Hit(){
	// The score still counts during the level-up pause, but countDown does not.
	totalClays ++;
	if(!levelup)
	countDown --;
	}

public void FixedUpdate () {
	
// The else-if order matters: a level that runs out with lives left always levels up rather than
// ending the game. The gameOver flag makes GameOver start once.
if (lives > 0 && countDown > 0 && nextClay && !levelup) {
	nextClay = false;
	StartCoroutine(Pull());
	} 
 else if ( countDown < 1 && lives > 0){
	levelUp();
	nextClay = false;
	}
else if (lives < 1 && !gameOver) {
	nextClay = false;
	gameOver = true;
	StartCoroutine(GameOver());
	}	

 	// The reloading flag stops a second Reload from starting while one is waiting.
 	if (ammoScript.ammo == 0 &&!start && !reloading){
	StartCoroutine(Reload());
	reloading = true;
	}

	
	if(levelup && Input.touchCount > 1){
	for (int i = 0; i < Input.touchCount; i++){
	Vector2 touch = Input.GetTouch (i).position;
	// Touch positions have their origin at the bottom of the screen and GUI rectangles at the top,
	// so y is flipped before the test.
	touch.y = Screen.height - touch.y;
	if (button.Contains(touch)){
		aim.aimOnly = true;
		StartCoroutine(Pull());
		levelup = false;
		StartCoroutine(CanShoot());
		// One pull however many fingers rest on the button.
		break;
		}
	}
	}
}

public IEnumerator GameOver () {
	ammoScript.showAmmo = false;
	aim.canShoot = false;
	gameOverWait = true;
	yield return new WaitForSeconds(2);
	gameOverWait = false;
	// The stored best is read before it is overwritten, so "Previous Best" shows the old record.
	if (PlayerPrefs.HasKey("Arcade")){
	arcadeHighScore = PlayerPrefs.GetInt("Arcade");
	if(PlayerPrefs.GetInt("Arcade") < totalClays)
		PlayerPrefs.SetInt("Arcade",totalClays);
		}
	else{
		arcadeHighScore = 0;
		PlayerPrefs.SetInt("Arcade",totalClays);
		}
	}
	
public void OnGUI(){
GUI.skin = mySkin;


GUI.Box(levelRect, "");
GUI.Label(levelRect, "LEVEL " + level);
GUI.Label(lifeRect, "LIVES");
GUI.Label(lifeNumber, "" + lives, "font");

GUI.color = Color.red;
GUI.Box(targetRect, "" + countDown);
GUI.color = Color.white;

if(levelup){
	if (GUI.Button(button, "Pull")){
		StartCoroutine(Pull());
		levelup = false;
	}
}

if(start){
	GUI.Box((new Rect(0,0,Screen.width,Screen.height)),"");
	GUILayout.BeginArea(new Rect(Screen.width * 0.3f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.6f));
		GUILayout.Label("Arcade Mode \n For every clay you miss you lose a life, hit enough clays you progress to the next level");
	GUILayout.EndArea();
	if(GUI.Button(new Rect(groupWidth-50,offsetY*2,100,50),"Start")){
	start = false;
	nextClay = true;
	aim.canShoot = true;
	aim.aimOnly = false;
	}
}

// Shown once GameOver has waited and stored the best, in the style of practice's end screen.
if(gameOver && !gameOverWait){
	GUI.Box((new Rect(0,0,Screen.width,Screen.height)),"");
	GUILayout.BeginArea(new Rect(Screen.width * 0.3f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.6f));
	GUILayout.Label("Your score " + totalClays);
	GUILayout.Label("Previous Best " + arcadeHighScore);
	if (GUILayout.Button("Main Menu"))
		Application.LoadLevel(0);
	if (GUILayout.Button("Restart"))
		Application.LoadLevel(3);
	GUILayout.EndArea();
}
}

/// <summary>
/// addTime holds the last four launch times, newest first. diff becomes addTime[0] minus
/// addTime[3], the span of the last three gaps. For example, launches at 10, 11, 12.5 and 13 give a
/// diff of 3.
/// </summary>
public void AddTime(){
	//add time to stack
	float totalTime = 0;
	addTime[3] = addTime[2];
	addTime[2] = addTime[1];
	addTime[1] = addTime[0];
	addTime[0] = Time.time;
	
	//if first run
	if(addTime[3] == 0){
	addTime[1] = Time.time - 0.2f;
	addTime[2] = Time.time - 0.4f;
	addTime[3] = Time.time - 0.8f;
	}
	for (int i = 0; i < 3; i++){
	
	 totalTime += addTime[i] - addTime[i + 1];
	}
	diff = totalTime;
	
}
}
