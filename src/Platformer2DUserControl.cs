/*
 * Reads jump, crouch and horizontal input each frame and hands them to the sibling
 * PlatformerCharacter2D on the physics step.
 */
using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
    private PlatformerCharacter2D character;
    private bool jump;


    private void Awake()
    {
        character = GetComponent<PlatformerCharacter2D>();
    }


    private void Update()
    {
           // GetButtonDown is true for only one frame, which may have no FixedUpdate, so the press
           // is latched until the next physics step.
           if(CrossPlatformInput.GetButtonDown("Jump")){
		   jump = true;
		   }
    }


    private void FixedUpdate()
    {
        // Read the inputs.
        bool crouch = Input.GetKey(KeyCode.LeftControl);
 		  float h =CrossPlatformInput.GetAxis("Horizontal");
        // Pass all parameters to the character control script.
        character.Move(h, crouch, jump);
        // Cleared after use, so one press yields exactly one jump request.
        jump = false;
    }
}
