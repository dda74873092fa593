using UnityEngine;
using System.Collections;

/// <summary>
/// The Loading scene: once the loading sequence has played, loads the level named in levelName.
/// </summary>
public class Loading : MonoBehaviour {
	public static string levelName = "level1";

	void Start(){
	StartCoroutine("loadLevel");
	}

	IEnumerator loadLevel(){
	// The sequence ends when BribeviaLoading's logo has faded in, 4 seconds after the start.
	yield return new WaitForSeconds(4);
	Application.LoadLevel(levelName);
	}
}
