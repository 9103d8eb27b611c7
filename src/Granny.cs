/*
 * Moves the player character automatically. Update reads input, running and stuck detection and
 * sets a signed walking speed. FixedUpdate checks the ground with an overlap circle and passes the
 * speed and the jump request to Move. Jump only sets a flag for the next FixedUpdate. Move applies
 * the jump force when grounded or forced, and otherwise remembers the jump until landing. Run
 * starts a timed sprint followed by a cooldown that RunButton reads.
 */
using System.Collections;
using UnityEngine;


public class Granny : MonoBehaviour
{

    public Rigidbody2D rb;

    [Range(0f, 0.3f)]
    public float movementSmoothing = .11f;
    public float moveSpeed = 20f;
    public float runSpeed = 50f;
    public float jumpForce = 300f;
    public float trampJumpForce = 800f;
    public float trampJumpmoveSpeed = 60f;
    public bool startFlip;
    /// <summary>
    /// Unsigned walking speed saved at start; Update rebuilds the signed moveSpeed from it every
    /// frame.
    /// </summary>
    private float moveSpeedCopy;
    
    private Vector3 velocity = Vector3.zero;
    public bool isFalling;
    public bool jump;
    public bool isTrampJump;
    /// <summary>
    /// Set when a jump is requested in the air; Move then jumps as soon as onGround is true.
    /// </summary>
    private bool shouldJump;
    public bool facingRight;
    /// <summary>
    /// The Rigidbody's starting gravity scale, restored when the falling state ends.
    /// </summary>
    private float gravityScale;
    private Animator anim;

    // Ground check
    public Transform groundCheck;
    public Transform ceilingCheck;
    public float groundCheckRadius;
    public LayerMask whatIsGround;
    public bool onGround;

    //if granny is stuck
    private Vector3 lastPosition;
    private float stuckTimer;
    private float stuckTime = 1f;
    /// <summary>
    /// Lets Move jump even when not on the ground, to free a character that is stuck.
    /// </summary>
    private bool forceJump;

    //Running
    public bool running;
    public float energyTime = 28f;
    public float runTime = 7f;
    /// <summary>
    /// Cooldown left after a sprint; Run does nothing until it drops to zero or below.
    /// </summary>
    public float energyTimer;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        moveSpeedCopy = moveSpeed;
        facingRight = true;
        gravityScale = gameObject.GetComponent<Rigidbody2D>().gravityScale;

        if (startFlip)
        {
            Flip();
        }

        lastPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    { 
        // Stuck check: if the position equals last frame's, a one-second timer starts. If the
        // character is still unmoved when the timer drops below zero, a forced jump is queued. Any
        // movement resets the timer.
        if (lastPosition == transform.position)
        {
            if (stuckTimer == 0f)
            {
                stuckTimer = stuckTime;
            }
            if (stuckTimer < 0f)
            {
                stuckTimer = 0f;
                forceJump = true;
                Jump();
            }
        }
        else
        {
            stuckTimer = 0f;
        }
        if (stuckTimer > 0f)
        {
            stuckTimer -= Time.deltaTime;
        }

        anim.SetFloat("Speed", Mathf.Abs(moveSpeed));

        if (Input.GetKeyDown(KeyCode.Space) && onGround)
        {
            Jump();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            Flip();
        }
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            Run();
        }

        // Recomputed every frame from facingRight, so Flip's negation of moveSpeed only lasts
        // until the next Update.
        if (running)
        {
            moveSpeed = facingRight ? runSpeed : -runSpeed;
        }
        else
        {
            moveSpeed = facingRight ? moveSpeedCopy : -moveSpeedCopy;
        }

        if (energyTimer > 0)
        {
            energyTimer -= Time.deltaTime;
        }

        lastPosition = transform.position;
    }


    private void FixedUpdate()
    {
        // if granny is in the air
        bool wasGrounded = onGround;
        // Reset each physics step, and set only if the circle overlaps a ground collider other
        // than this object.
        onGround = false;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(groundCheck.position, groundCheckRadius, whatIsGround);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject != gameObject)
            {
                onGround = true;
                // Clears the jump animation only on the step where the character lands.
                if (!wasGrounded)
                {
                    anim.SetBool("IsJumping", false);
                }
            }
        }

        float move = moveSpeed;

        //check if granny is in tramp jump mod
        if (isTrampJump)
        {
            // While isTrampJump is set, horizontal speed uses trampJumpmoveSpeed instead of the
            // walking or running speed.
            move = facingRight ? trampJumpmoveSpeed : -trampJumpmoveSpeed;
        }

        //Move
       Move(move * Time.fixedDeltaTime, jump);

        // The jump request is used once per physics step; a jump requested in the air carries over
        // through shouldJump.
        jump = false;
    }

    public void Move(float move, bool currentJump)
    {
        //if current jump
        if (currentJump || shouldJump)
        {
            //if on ground or we need to force a jump
            if (onGround || forceJump)
            {
                //set jump values and force (normal jump)
                onGround = false;
                shouldJump = false;
                forceJump = false;
                anim.SetBool("IsJumping", true);
                rb.AddForce(new Vector2(0f, jumpForce));
            }
            else
            {
                // Remember the jump until granny is on ground
                shouldJump = true;
            }
        }

        //falling anim check
        bool falling = rb.velocity.y < -1;
        bool jumpTag = anim.GetCurrentAnimatorStateInfo(0).IsTag("Jumping");

        // The falling state needs all of these: not in a Jumping-tagged animation, in the air,
        // moving down faster than 1 unit/s, and no ground within 1 unit below.
        if (!jumpTag && !onGround && falling && !isFalling)
        {
            Vector2 start = gameObject.transform.position;
            Debug.DrawLine(start, start + new Vector2(0, -1) * 1.3f);
            var hit = Physics2D.Linecast(start, start + Vector2.down, whatIsGround);
            if (!hit)
            {
                anim.SetBool("Falling", true);
                isFalling = true;
                // Stronger gravity while falling; the original scale returns once grounded and not
                // falling, or in a Jumping-tagged animation.
                rb.gravityScale = 1.4f;
            }

        }

        else if (onGround && !falling || jumpTag)
        {
            anim.SetBool("Falling", false);
            isFalling = false;
            rb.gravityScale = gravityScale;
        }

        // The horizontal speed gets a 50x multiplier on the jump step and 10x otherwise: walking
        // gives 20 * 0.02 * 10 = 4 units/s with a 0.02 s step.
        Vector3 targetVelocity = new Vector2(move * (currentJump ? 50f : 10f), rb.velocity.y);
        // While falling, the whole target, vertical part included, is divided by ten before
        // smoothing.
        rb.velocity = Vector3.SmoothDamp(rb.velocity, isFalling ? (targetVelocity / 10) : targetVelocity, ref velocity, movementSmoothing);
    }

    public void TrampJump()
    {
        onGround = false;
        anim.SetBool("IsJumping", true);
        rb.AddForce(new Vector2(0f, trampJumpForce));
        isTrampJump = true; //to increase speed in x axis
    }

    public void Flip()
    {
        facingRight = !facingRight;

        Vector3 tempScale = transform.localScale;
        tempScale.x *= -1;
        transform.localScale = tempScale;

        // Keeps the sign of moveSpeed in step with the facing until Update rebuilds it.
        moveSpeed *= -1;
    }

    public void Jump()
    {
        jump = true;
    }

      public void Run()
    {
        // Only starts a sprint once the cooldown has run out.
        if (energyTimer <= 0)
        {
            StartCoroutine(StartRunning());
        }
    }

    IEnumerator StartRunning()
    {
        running = true;
        // The sprint lasts runTime seconds, then the energyTime cooldown starts: with the
        // defaults, 7 s running, then 28 s of waiting.
        yield return new WaitForSeconds(runTime);
        running = false;
        energyTimer = energyTime;
    }
}
