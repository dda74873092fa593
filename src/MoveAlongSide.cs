/*
 * Moves the object along its local x and y from the arrow keys at _speed units per second.
 * Horizontal and vertical are checked separately, so diagonals work, but right wins over left and
 * up over down.
 */
using UnityEngine;

public class MoveAlongSide : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKey(KeyCode.RightArrow)) {
			transform.Translate(new Vector3(_speed * Time.deltaTime,0,0));	
		}
		else if(Input.GetKey(KeyCode.LeftArrow)) {
			transform.Translate(new Vector3(-_speed * Time.deltaTime,0,0));	
		}
		
		if(Input.GetKey(KeyCode.UpArrow)) {
			transform.Translate(new Vector3(0,_speed*Time.deltaTime,0));	
		}
		else if(Input.GetKey(KeyCode.DownArrow)) {
			transform.Translate(new Vector3(0,-_speed * Time.deltaTime,0));			
		}
	}
	
	public float _speed;
}
