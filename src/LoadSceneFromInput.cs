/*
 * Loads scenes by build index from the number row. Keys 1 through 5 load indices 0 through 4, and
 * only the first key pressed in a frame is acted on.
 */
using UnityEngine;

public class LoadSceneFromInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			Application.LoadLevel(0);	
		}
		else if(Input.GetKeyDown(KeyCode.Alpha2)) {
			Application.LoadLevel(1);	
		}
		else if(Input.GetKeyDown(KeyCode.Alpha3)) {
			Application.LoadLevel(2);	
		}
		else if(Input.GetKeyDown(KeyCode.Alpha4)) {
			Application.LoadLevel(3);	
		}
		else if(Input.GetKeyDown(KeyCode.Alpha5)) {
			Application.LoadLevel(4);	
		}
	}
}
