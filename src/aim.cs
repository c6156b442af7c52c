using UnityEngine;

// Finger 0 moves the aim point; a second finger's tap fires through it.
public class aim : MonoBehaviour {

	public static float accuracy = 0.2f;	//Radius of the shot
	public static bool canShoot = false;
	public static bool aimOnly = false;		//Aims without firing, while reloading or between pulls
	public static float crosshair = 0.5f;	//Alpha of the crosshair, 0 hides it

	public Texture crosshairImage;
	private Vector2 aimPoint;

	public virtual void Start() {
		aimPoint = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
	}

	public virtual void Update() {
		if(!canShoot || Input.touchCount == 0)
			return;
		aimPoint = Input.GetTouch(0).position;
		if(Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began)
			Fire();
	}

	/*
	 * One round a shot; what it strikes dies and the game script counts the hit.
	 * Layer 2 (ground, traps, dead crows) takes no shot, and a miss sends nothing.
	 */
	public virtual void Fire() {
		if(aimOnly || ammoScript.ammo < 1)
			return;
		ammoScript.ammo--;
		if(mainMenu.sound)
			audio.Play();
		RaycastHit hit;
		if(Physics.SphereCast(GetComponent<Camera>().ScreenPointToRay(aimPoint), accuracy, out hit)) {
			hit.transform.gameObject.SendMessage("Die");
			GameObject.Find("GameScript").SendMessage("Hit");
		}
	}

	public virtual void OnGUI() {
		if(!canShoot)
			return;
		// GUI rectangles start at the top of the screen, touches at the bottom.
		GUI.color = new Color(1, 1, 1, crosshair);
		GUI.DrawTexture(new Rect(aimPoint.x - 16, Screen.height - aimPoint.y - 16, 32, 32), crosshairImage);
		GUI.color = Color.white;
	}
}
