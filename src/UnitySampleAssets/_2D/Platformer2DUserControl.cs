/*
 * Turns player input into the static jump and rush flags that PlatformerCharacter2D reads, and
 * drives the character on each physics step. On Android builds, the half of the screen where the
 * first touch began decides the action: the left half jumps and the right half rushes. On other
 * builds, the Jump button jumps. FixedUpdate calls Rush while the horizontal axis is positive,
 * then Move with the global game speed.
 */
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

namespace UnitySampleAssets._2D
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D character;
        private bool jump;
        private float touchBeganX;


        private void Awake()
        {
            character = GetComponent<PlatformerCharacter2D>();
        }


        private void Update()
		{

			bool btnDown = false;
			bool btnUp = false;
			bool btnDown_r = false;
			bool btnUp_r = false;

		

			if (GlobalSceneSettings.IsAndroidBuild){
				
				if (Input.touchCount > 0)
				{
					// This is integer division, so a width of 1081 gives a midpoint of 540.
					float middleX = Screen.width/2;
					Touch touch = Input.GetTouch(0);
					// A touch counts for the half where it began, wherever it is lifted.
					if (touch.phase == TouchPhase.Began)
						touchBeganX = touch.position.x;
					if (touchBeganX <= middleX){
						if (touch.phase == TouchPhase.Began)
						{
							btnDown = true;
						} else if (touch.phase == TouchPhase.Ended)
						{
							btnUp = true;
						}
					}
					
					if (touchBeganX > middleX){
						if (touch.phase == TouchPhase.Began)
						{
							btnDown_r = true;
						} else if (touch.phase == TouchPhase.Ended)
						{
							btnUp_r = true;
						}					
					}

				}

			} else{
				// Read the jump input in Update so button presses aren't missed.
				btnDown = CrossPlatformInputManager.GetButtonDown ("Jump");
				btnUp = CrossPlatformInputManager.GetButtonUp ("Jump");
			}
			
			// A jump can only start while grounded. Move keeps pushing upward while _Jump stays
			// set, for up to jumpTime physics steps, so releasing the touch or button here cuts
			// the jump short.
			if (PlatformerCharacter2D.grounded && btnDown) {
					PlatformerCharacter2D._Jump = true;
					PlatformerCharacter2D.oneJump = true;
					AudioManager.instance.PlaySound("Jump");
			}


			if (btnUp) {
				PlatformerCharacter2D.oneJump = false;
				PlatformerCharacter2D._Jump = false;
			}

			// Began and Ended cannot happen in the same frame, so at most one of these holds. Rush
			// stays on from the touch's start until it is lifted.
			if (btnDown_r) {
				PlatformerCharacter2D._Rush = true;
				AudioManager.instance.PlaySound("boost");
			} else 
			if (btnUp_r) {
				PlatformerCharacter2D._Rush = false;
			}
        }



        // Fixed update is called in sync with physics
        private void FixedUpdate()
		{
			float h = CrossPlatformInputManager.GetAxis ("Horizontal");
			if (h > 0) {
				character.Rush();
			}
			character.Move(GlobalSceneSettings.gameSpeed,false, jump);
        }
    }
}
