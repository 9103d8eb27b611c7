/*
 * Drives a patrolling enemy dog. FixedUpdate casts short lines ahead and down to spot the player,
 * items, ledges and walls, picks a horizontal speed, and turns around at edges. Update counts down
 * the distraction started by UseItem and sometimes starts a timed nap when idle. After turning at
 * an edge while chasing, the dog records that point and turns back once it strays a set distance
 * from it. Touching the player ends the game unless the dog is distracted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DogMovement : MonoBehaviour
{

    private Rigidbody2D rb;
    private Transform tr;

    [Range(0f, 0.3f)]
    public float movementSmoothing = .11f;
    /// <summary>
    /// Signed speed: Flip negates it, so its sign follows facingRight.
    /// </summary>
    public float moveSpeed = 25f;
    public float playerInSightMoveSpeed = 20f;
    public float itemInSightMoveSpeed = 32f;
    /// <summary>
    /// Distance either side of patrolStartPosition the dog may travel in attack mode before turning
    /// back.
    /// </summary>
    public float distanceToPatrolWhenAttackMode;
    private Animator anim;

    public Transform obstacleCheck;
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public LayerMask whatIsPlayer;
    public LayerMask whatIsItem;
    private bool playerInSight;
    private bool itemInSight;
    private Vector3 velocity = Vector3.zero;
    private bool facingRight = true;
    /// <summary>
    /// A zero vector means no attack-mode patrol; any other value is the point where the dog turned
    /// at an edge while chasing.
    /// </summary>
    private Vector2 patrolStartPosition;

    //Distraction
    private bool distracted;
    public float distractedTime = 20;
    private float distractedTimer;

    //Sleeping
    private bool sleeping;
    public float waitForSleepTime = 15;
    private float waitForSleepTimer;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        tr = GetComponent<Transform>();
        anim = GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Contact with the player is ignored while the dog is distracted.
        if (collision.gameObject.tag == "Player" && !distracted)
        {
            //Finish game (death)
            LevelData.levelData.GameOver();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only the magnitude feeds the Speed animator value; the sign of moveSpeed just gives the
        // direction.
        float move = Mathf.Abs(moveSpeed);
       
        if (distracted)
        {
            // The layer is set every frame while distracted, and set back to EnemyAI when the
            // timer runs out.
            gameObject.layer = LayerMask.NameToLayer("DontCollideWithGranny");
            distractedTimer -= Time.deltaTime;
            if (distractedTimer <= 0)
            {
                distracted = false;
                anim.SetBool("Distracted", false);
                gameObject.layer = LayerMask.NameToLayer("EnemyAI");
            }
        }
        else
        {

            // Naps only start while time is running, the nap cooldown is over, and nothing is in
            // sight.
            if (Time.timeScale > 0 && waitForSleepTimer <= 0 && !sleeping && ! playerInSight && !itemInSight && !distracted)
            {
                float randomSleep = Random.Range(0f, 100);
                // A value under 0.2 out of 0 to 100 gives about a 0.2% chance each frame. The nap
                // then lasts 5 to 14 whole seconds, since the int Range excludes 15.
                if (randomSleep < 0.2f)
                {
                    StartCoroutine(Sleep(Random.Range(5, 15)));
                }
            }
        }

        // The nap cooldown counts down whether or not the dog is distracted.
        if (waitForSleepTimer > 0)
        {
            waitForSleepTimer -= Time.deltaTime;
        }

        anim.SetFloat("Speed", move);

    }

    IEnumerator Sleep(int time)
    {
        sleeping = true;
        anim.SetBool("Sleeping", true);
        yield return new WaitForSeconds(time);
        sleeping = false;
        // Starts the cooldown, so no new nap can begin for waitForSleepTime seconds.
        waitForSleepTimer = waitForSleepTime;
        anim.SetBool("Sleeping", false);
    }


    private void FixedUpdate()
    {
        float move = moveSpeed;

        if (!distracted)
        {
            Vector2 obstacleCheckPosition = obstacleCheck.position;
            Vector2 groundCheckPosition = groundCheck.position;

            // The player ray reaches 3 units ahead, the item ray 2 units and the wall ray 0.05
            // units; the ground ray goes 1 unit down from groundCheck.
            playerInSight = Linecast(obstacleCheckPosition, (obstacleCheckPosition + (facingRight ? Vector2.right : Vector2.left) * 3), whatIsPlayer);
            itemInSight = Linecast(obstacleCheckPosition, (obstacleCheckPosition + (facingRight ? Vector2.right : Vector2.left) * 2), whatIsItem);

            bool groundChecked = Linecast(groundCheckPosition, groundCheckPosition + Vector2.down, whatIsGround);
            bool hitObstacle = Linecast(obstacleCheckPosition, (obstacleCheckPosition + (facingRight ? Vector2.right : Vector2.left) * 0.05f), whatIsGround);



            // While in attack mode the dog keeps charging as if it saw the player.
            if (patrolStartPosition != new Vector2(0, 0))
            {
                //in attack mode
                playerInSight = true;

                if (facingRight && tr.position.x > patrolStartPosition.x + distanceToPatrolWhenAttackMode)
                {
                    //stop patrol
                    Flip();
                    patrolStartPosition = new Vector2(0, 0);
                }
                else if (tr.position.x < patrolStartPosition.x - distanceToPatrolWhenAttackMode)
                {
                    //stop patrol
                    Flip();
                    patrolStartPosition = new Vector2(0, 0);
                }

        
            }

            // Sleeping zeroes the speed, but seeing the player or an item below overrides it.
            if (sleeping)
            {
                move = 0;
            }

            if (playerInSight)
            {
                //Start sniffing player!
                move = facingRight ? playerInSightMoveSpeed : -playerInSightMoveSpeed;
                anim.SetBool("Roaring", true);
            }
            else
            {
                anim.SetBool("Roaring", false);
            }

            // Checked after the player, so an item in sight sets the final speed.
            if (itemInSight)
            {
                //Sniff item!
                move = facingRight ? itemInSightMoveSpeed : -itemInSightMoveSpeed;
                anim.SetBool("Happy", true);
            }
            else
            {
                anim.SetBool("Happy", false);
            }

            // Turning at a ledge or wall while chasing starts attack mode at the current position.
            if (!groundChecked || hitObstacle)
            {
                if (playerInSight || itemInSight)
                {
                    patrolStartPosition = tr.position;
                }
                Flip();
            }
        }
        else
        {
            anim.SetBool("Happy", false);
            // A distracted dog stands still, and its sight flags keep their last values.
            move = 0;
        }

        // Speed is scaled by fixedDeltaTime and then used as the target x velocity: 20 * 0.02
        // gives 0.4 units per second with a 0.02 s step.
        Move(move * Time.fixedDeltaTime);
    }


    private void Move(float move)
    {
        Vector3 targetVelocity = new Vector2(move, rb.velocity.y);
        // SmoothDamp eases toward the target over about movementSmoothing seconds and keeps its
        // state in the velocity field between calls. The vertical velocity is kept, so gravity
        // still acts.
        rb.velocity = Vector3.SmoothDamp(rb.velocity, targetVelocity, ref velocity, movementSmoothing);

    }

    private void Flip()
    {
        facingRight = !facingRight;

        Vector3 tempScale = transform.localScale;
        tempScale.x *= -1;
        transform.localScale = tempScale;

        // Keeps the sign of moveSpeed matching the new facing.
        moveSpeed *= -1;
    }

    // Ground check
    private bool Linecast(Vector2 position1, Vector2 position2, LayerMask layerMask)
    {
        // Draws the ray in the Scene view for debugging only.
        Debug.DrawLine(position1, position2);
        return Physics2D.Linecast(position1, position2, layerMask);
    }


    /// <summary>
    /// Distracts the dog for distractedTime seconds; Update counts the timer down and clears the
    /// state.
    /// </summary>
    public void UseItem()
    {
        distracted = true;
        distractedTimer = distractedTime;
        anim.SetBool("Distracted", true);

    }
}
