/*
 * Lets key presses switch shader method values on this object's material. Z and X set
 * g_diffuseMethod, while C, V and B set g_specularMethod. Only the first matching key in a frame
 * is applied.
 */
using UnityEngine;

public class EVREREL_LightingMaterialController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Z)) {
			renderer.material.SetFloat("g_diffuseMethod", 0f);	
		}
		else if(Input.GetKeyDown(KeyCode.X)) {
			renderer.material.SetFloat("g_diffuseMethod", 2f);	
		}
		else if(Input.GetKeyDown(KeyCode.C)) {
			renderer.material.SetFloat("g_specularMethod", 3f);
		}
		else if(Input.GetKeyDown(KeyCode.V)) {
			renderer.material.SetFloat("g_specularMethod", 4f);		
		}
		else if(Input.GetKeyDown(KeyCode.B)) {
			renderer.material.SetFloat("g_specularMethod", 5f);		
		}
	}
}
