using UnityEngine;

public class RotatePlaneOnPress : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// J/L tilt about the right axis and I/K about the forward axis at _degreesPerSecond,
		// scaled by frame time.
		if(Input.GetKey(KeyCode.J)) {
			gameObject.transform.Rotate(Vector3.right, _degreesPerSecond * Time.deltaTime);	
		}
		else if(Input.GetKey(KeyCode.L)) {
			gameObject.transform.Rotate(Vector3.right, -_degreesPerSecond * Time.deltaTime);	
		}	
		
		if(Input.GetKey(KeyCode.I)) {
			gameObject.transform.Rotate(Vector3.forward, _degreesPerSecond * Time.deltaTime);	
		}
		else if(Input.GetKey(KeyCode.K)) {
			gameObject.transform.Rotate(Vector3.forward, -_degreesPerSecond * Time.deltaTime);	
		}		
	}
	
	public float _degreesPerSecond;
}
