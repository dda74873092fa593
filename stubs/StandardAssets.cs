// Stand-ins for Unity's standard assets: CrossPlatformInput reads the "Jump" button from Space and the
// "Horizontal" axis from the arrow keys; PlatformerCharacter2D moves its transform, with no physics.
using UnityEngine;

public static class CrossPlatformInput {
	public static bool GetButtonDown(string name) { return name == "Jump" && Input.GetKeyDown(KeyCode.Space); }
	public static float GetAxis(string name) {
		if (name != "Horizontal") return 0;
		return (Input.GetKey(KeyCode.RightArrow) ? 1 : 0) - (Input.GetKey(KeyCode.LeftArrow) ? 1 : 0);
	}
}

public class PlatformerCharacter2D : MonoBehaviour {
	public float maxSpeed = 10, crouchSpeed = .36f, jumpHeight = 2;

	/// <summary>Across at maxSpeed, crouchSpeed of it when crouching, and up by jumpHeight on a jump.</summary>
	public void Move(float move, bool crouch, bool jump) {
		if (crouch) move *= crouchSpeed;
		transform.position += new Vector3(move * maxSpeed * Time.deltaTime, jump ? jumpHeight : 0, 0);
	}
}
