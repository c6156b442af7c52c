using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
[System.Serializable]
public class shotgunImage : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Awake () {
	
	}

	public virtual void Main() {
	}
}
