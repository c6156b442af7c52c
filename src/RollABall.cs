using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class RollABall : MonoBehaviour
{
	public Vector3 tilt = Vector3.zero;
	public float speed;

	private float circ;
	private Vector3 previousPosition;

	public virtual void Start()
	{
		//Get the circumference of the ball, calculated with the circle formula
		circ = 2 * Mathf.PI * collider.bounds.extents.x;
		//Get the position of the previous frame
		previousPosition = transform.position;
	}

	public virtual void Update()
	{
		//Get the acceleration of the device
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		//Use the rigidbody to roll the ball accordingly
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}

	public virtual void LateUpdate()
	{
		//Get the vector from the ball's position between the previous frame and this frame
		var direction = transform.position - previousPosition;
		//Turn the ball's direction into an axis to rotate on
		direction = new Vector3(direction.z, 0, -direction.x);
		//Rotate the ball based on the vector
		transform.Rotate(direction / circ * 360, Space.World);
		//Set the previous position to this frame
		previousPosition = transform.position;
	}
}
