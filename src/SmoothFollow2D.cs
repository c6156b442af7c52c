using System;
using UnityEngine;

[Serializable]
public class SmoothFollow2D : MonoBehaviour
{
	public Transform target;

	public float smoothTime = 0.3f;

	private Transform thisTransform;

	/// <summary>
	/// Carries SmoothDamp's speed per axis between frames; it must persist or the motion loses its
	/// easing.
	/// </summary>
	private Vector2 velocity;

	public virtual void Start()
	{
		thisTransform = transform;
	}

	public virtual void Update()
	{
		//Get the current x position of the camera, and target, and interpolate between them with a smoothdamp over smoothTime to get the new x
		var newX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
		//Get the current camera position
		var thisposition = thisTransform.position;
		//Set its x position to the new x position
		thisposition.x = newX;
		// Only x changes, so z, the camera's depth, is kept.
		thisTransform.position = thisposition;

		//Do the same for Y
		var newY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
		var thisposition2 = thisTransform.position;
		thisposition2.y = newY;
		// Y is eased separately, so each axis settles on its own.
		thisTransform.position = thisposition2;
	}
}
