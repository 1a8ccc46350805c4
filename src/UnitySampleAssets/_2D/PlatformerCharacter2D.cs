using System;
using UnityEngine;


namespace UnitySampleAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] private float jumpForce = 400f;      
		[SerializeField] private float maxSpeed = 10f;                    
		[SerializeField] [Range(0, 1)] private float crouchSpeed = .36f;  
		[SerializeField] private bool airControl = false;                 
	    [SerializeField] private LayerMask whatIsGround;

        private Transform groundCheck;    
        /// <summary>
        /// Static, so every instance shares one value with the input script.
        /// </summary>
        public static bool grounded;            
        private Transform ceilingCheck;   
        private Animator anim;            

		private bool facingRight = true; 

		private bool DoubleJump = false;
		public static bool oneJump = false;

		private bool oneRush = false;		
		private bool isRush = false;
		/// <summary>
		/// Boost fuel. Each Rush call spends 1 and FixedUpdate refills 0.05 per step, so an empty
		/// tank takes 240 steps to reach 12 again.
		/// </summary>
		public static float CurrentRushTime = 12.0f;
		public static float maxCurrentRushTime = 12.0f;


		public static bool _Jump = false;
		public static bool _Rush = false;

        private float groundedRadius = .2f; // Radius of the overlap circle to determine if grounded
        private float ceilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up
		/// <summary>
		/// Maximum number of physics steps that a held jump keeps adding lift.
		/// </summary>
		public int jumpTime = 40;
		int CurrentJumpTime = 40;
		//Rush
		float rushForce = 1000f;
		float rushReloadSpeed = 0.05f;



        private void Awake()
        {
            // Setting up references.
            groundCheck = transform.Find("GroundCheck");
            ceilingCheck = transform.Find("CeilingCheck");
            anim = GetComponent<Animator>();
        }


        private void FixedUpdate()
        {
            // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
            grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
            anim.SetBool("Ground", grounded);

            // Set the vertical animation
            anim.SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y);

			if (grounded) {
				DoubleJump = false;			
			}

			// The check comes before the add, so the value may pass the max by less than 0.05.
			if (CurrentRushTime < maxCurrentRushTime) {
				CurrentRushTime += rushReloadSpeed;			
			}

        }
		
		public void Rush()
		{
				
			// Spends a whole unit whenever fuel is above zero, so fuel can end below zero, e.g.
			// 0.5 becomes -0.5.
			if (CurrentRushTime > 0) {
				isRush = true;
				CurrentRushTime--;
				// Force is added on every call, so holding boost pushes on every physics step
				// while fuel lasts.
				GetComponent<Rigidbody2D>().AddForce(new Vector2(rushForce, 0f));
				oneRush = true;
			}
			else {
				isRush=false;
			}
		}

        public void Move(float move, bool crouch, bool jump)
        {
            // If crouching, check to see if the character can stand up
            if (!crouch && anim.GetBool("Crouch"))
            {
                // If the character has a ceiling preventing them from standing up, keep them crouching
                if (Physics2D.OverlapCircle(ceilingCheck.position, ceilingRadius, whatIsGround))
                {
                    crouch = true;
                }
            }

            // Set whether or not the character is crouching in the animator
            anim.SetBool("Crouch", crouch);

            //only control the player if grounded or airControl is turned on
            if (grounded || airControl)
            {
                // Reduce the speed if crouching by the crouchSpeed multiplier
                move = (crouch ? move*crouchSpeed : move);

                // The Speed animator parameter is set to the absolute value of the horizontal input.
                anim.SetFloat("Speed", Mathf.Abs(move));

                // Move the character
                GetComponent<Rigidbody2D>().velocity = new Vector2(move*maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
				
                // If the input is moving the player right and the player is facing left...
                if (move > 0 && !facingRight)
                {
                    // ... flip the player.
                    Flip();
                }
                    // Otherwise if the input is moving the player left and the player is facing right...
				else if (move < 0 && facingRight)
                {
                    // ... flip the player.
                    Flip();
                }
            }
			if (_Rush) {
				Rush ();
			}

			// Each held step zeroes vertical velocity and adds jumpForce, for at most jumpTime
			// steps (40 by default). Only releasing refills the counter, so holding longer stops
			// the lift.
			if (_Jump && CurrentJumpTime > 0){
					// Marks the character airborne at once, so Update cannot start a new jump
					// before the next ground test.
					grounded = false;			
					anim.SetBool ("Ground", false);
					GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,0f);
					GetComponent<Rigidbody2D>().AddForce (new Vector2 (0, jumpForce));
					CurrentJumpTime--;
				} 
				else if (!_Jump) 
				{
					CurrentJumpTime = jumpTime;
				}

        }


        private void Flip()
        {
            // Switch the way the player is labelled as facing.
            facingRight = !facingRight;

            // Multiply the player's x local scale by -1.
            Vector3 theScale = transform.localScale;
            // Negating x scale mirrors the sprite together with its children.
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
