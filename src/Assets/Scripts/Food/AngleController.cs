/*
 * Turns the object toward any touch within 150 units of its position, comparing touch positions
 * directly with transform.position.
 */
using UnityEngine;

public class AngleController : MonoBehaviour {
	float distance;
	Vector3 touchPosition;
	Quaternion myRotation;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// When several touches are in range, the last one checked sets the rotation.
		for(int i =0; i< Input.touchCount; i++){
			distance = Vector2.Distance (transform.position, Input.GetTouch (i).position);
			if (distance < 150) {
				touchPosition = Input.GetTouch (i).position;
				float angle;
				Vector3 direction;
				touchPosition.z = transform.position.z;
				direction = touchPosition - transform.position;
				angle = Mathf.Atan2 (direction.y, direction.x);
				// Subtracting 90 makes local up face the touch: a touch straight above gives 90°,
				// so the rotation is 0. myRotation keeps the unshifted angle.
				transform.rotation = Quaternion.Euler (0, 0, angle * Mathf.Rad2Deg - 90);
				myRotation = Quaternion.Euler (0, 0, angle * Mathf.Rad2Deg);
			}
		}
	}
	public Quaternion GetRotation(){
		return myRotation;
	}
}
