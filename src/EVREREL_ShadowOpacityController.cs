/*
 * Each frame, adjusts this object's material _Opacity from held keys and slides the assigned light
 * along world x.
 */
using UnityEngine;

public class EVREREL_ShadowOpacityController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		float opacity = renderer.material.GetFloat("_Opacity");
		if(Input.GetKey(KeyCode.N)) {
			// N lowers and M raises opacity at 0.5 per second, so a full sweep from 0 to 1 takes
			// two seconds.
			opacity -= 0.5f * Time.deltaTime;	
		}
		else if(Input.GetKey(KeyCode.M)) {
			opacity += 0.5f * Time.deltaTime;	
		}	
		
		if(Input.GetKey(KeyCode.V)) {
			// V and B move the light at 8 units per second, and _movableLight must be assigned for
			// this to run.
			_movableLight.transform.position = new Vector3(_movableLight.transform.position.x - 8f * Time.deltaTime, _movableLight.transform.position.y, _movableLight.transform.position.z);	
		}
		else if(Input.GetKey(KeyCode.B)) {
			_movableLight.transform.position = new Vector3(_movableLight.transform.position.x + 8f * Time.deltaTime, _movableLight.transform.position.y, _movableLight.transform.position.z);	
		}
		
		// Clamping on write keeps _Opacity within 0..1 even when a key is held past either end.
		renderer.material.SetFloat("_Opacity", Mathf.Clamp01(opacity));
	}
	
	public Light _movableLight;
}
