using System.Collections;
using UnityEngine;

public class clayup : MonoBehaviour {

private GameObject playerObject;
private GameObject ground;

public void FixedUpdate () {

}

	/// <summary>
	/// Hides the clay one physics step after the emitter starts, then removes it, so a clay that
	/// was hit never lands as a miss.
	/// </summary>
	public IEnumerator Die () {
	particleEmitter.emit = true;
	rigidbody.drag = 10;
	yield return new WaitForFixedUpdate ();
	renderer.enabled = false;
	Destroy (gameObject);
	}


public void OnCollisionEnter (Collision collision) {

// A clay that reaches the ground counts as a miss for the game script.
if (collision.transform.name == ground.name){
playerObject.SendMessage("Missed");
Destroy (gameObject,0);
}
}
public void Main () {
playerObject = GameObject.Find("GameScript");
ground = GameObject.Find("Ground");
}
}
