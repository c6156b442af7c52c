/*
 * Controls a crow that sits idle until the player aims up or has fired. After a random delay it
 * climbs toward a random height for 5 s while flying forward and turning toward a heading set by
 * CrowLevel.flyRight. Die stops its flight and hands it to physics so it falls.
 */
using System.Collections;
using UnityEngine;

public class crow : MonoBehaviour {

public bool fly;
public float target = 0.1f;
public float speed = 0.1f;
public bool jump;
public bool forward;
private int turnSpeed = 100;

private float yVelocity;
private float height;
private float randomJump;
private float targetHeight;

private float angle;
private float angle2;

private float wait;
public bool dead;



public void Start () {

	
fly = false;
turnSpeed = Random.Range(100,200);
animate();
targetHeight = Random.Range(4, 10);

if (CrowLevel.flyRight) {
	angle = Random.Range(75, 115);
	angle2 = 150;
	}
else {
	angle = Random.Range(260, 280);
	angle2 = 230;
	}
animation["fly"].speed = Random.Range(1, 3);
wait = Random.Range (0.1f, 0.5f);

randomJump = Random.Range(1, 5);
}



public void Update () {
if(!dead){
	// A crow takes off when the player aims upward or after any shot has been fired, since the gun
	// is then no longer full.
	if(!fly && Input.GetAxis("Vertical") > 0.2f || !fly && ammoScript.ammo < ammoScript.clipSize) {
		fly = true;
		StartCoroutine(StartFly());
	}
	if(fly && jump) {
		
		
		// randomJump, from 1 to 4, is the smoothing time, so some crows climb much more slowly
		// than others.
		height = Mathf.SmoothDamp(transform.position.y, targetHeight, ref yVelocity, randomJump);

		transform.position = new Vector3(transform.position.x, height, transform.position.z);
	}
	if (fly && forward)
		Fly();
		}
}

public IEnumerator StartFly(){
yield return new WaitForSeconds(wait);
animation.Play("fly");
jump = true;
forward = true;
yield return new WaitForSeconds (5);
jump = false;

}

public void Fly() {
	transform.Translate(0,0,10 * Time.deltaTime);
	if (CrowLevel.flyRight) {
		// It keeps turning right until the yaw is inside [angle, angle2]. For example, with a yaw
		// of 0 and an angle of 90, it turns until the yaw reaches 90. The left branch turns the
		// other way until the yaw is between 230 and angle.
		if (transform.eulerAngles.y < angle || transform.eulerAngles.y > angle2)			
				transform.Rotate(0,turnSpeed * Time.deltaTime,0);
		}
	else {
		if (transform.eulerAngles.y >= angle || transform.eulerAngles.y <= angle2)
			transform.Rotate(0,-turnSpeed * Time.deltaTime,0);
		}
}

public IEnumerator Die () {
dead = true;
particleEmitter.emit = true;
// Layer 2 is Unity's Ignore Raycast layer, so a dead crow cannot be hit again.
gameObject.layer = 2;
BoxCollider box = GetComponent<BoxCollider>();
Rigidbody rb = gameObject.AddComponent<Rigidbody>();
rb.angularDrag = 1;
box.size = new Vector3(0.2f,0.3f,0.5f);
if (forward){
rb.velocity = transform.forward * 4;
rb.AddRelativeTorque(new Vector3(3, 0, 0));
}
forward = false;
animation.Play("dead");
yield return new WaitForSeconds (0.3f);
animation.Stop();

particleEmitter.emit = false;


}

public void animate() {
// A random start point and speed keep the idle loops of different crows out of step.
animation["idle"].normalizedTime = Random.value;
animation["idle"].speed = Random.Range(0.5f, 2f);
animation.Play("idle");
}
public void fixedUpdate (){

}
public void Main () {

}
}
