using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Platformer player: capped run speed, variable-height jump, a restart on falling, and a left
/// boundary at xBound.
/// </summary>
public class Mario : MonoBehaviour
{

    public GameObject GameInstance;

    public KeyCode jumpKey = KeyCode.W;
    public KeyCode downKey = KeyCode.S;
    public KeyCode rightKey = KeyCode.D;
    public KeyCode leftKey = KeyCode.A;

    public LayerMask groundLayer;

    public float maxSpeed;

    public float xBound = -200.0f;

    public float jumpExtendForce = 60.0f;
    float maxJumpVelocity = 20;

    private Rigidbody2D rb2D;
    private Collider2D coll2D;
    private AudioSource JumpAudio;
    public AudioSource DeathAudio;

    private bool isOnGround = false;
    bool hasJumped = false;

    public SpriteRenderer rend;

    public Texture2D texture;

    Sprite[] sprites;
    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        coll2D = GetComponent < CircleCollider2D>();

        AudioSource[] aus = GetComponents<AudioSource>();

        // Relies on component order: the first AudioSource must be the jump sound and the second
        // the death sound.
        JumpAudio = aus[0];
        DeathAudio = aus[1];

        // Dont let player rotate if hit by another object	
        rb2D.freezeRotation = true;

        // Sprites load from a Resources path equal to the texture's name, so the sheet must sit in
        // a Resources folder under that name.
        sprites = Resources.LoadAll<Sprite>(texture.name);

        print(sprites.Length);

        rend = GetComponent<SpriteRenderer>();
        StartCoroutine(HandleAnimation());
    }

    void FixedUpdate()
    {
        // get the present velocity
        var velocity = rb2D.velocity;

        
        
        // limit the speed of Mario if he is faster than maxSpeed
        if (velocity.x > maxSpeed)
        {
            velocity.x = maxSpeed;
        }

        if (velocity.x < -maxSpeed)
        {
            velocity.x = -maxSpeed;
        }

        // check if we are pressing right key
        if (Input.GetKey(rightKey))
        {
            // check if velocrity is lass than Max Speed, if yes then increase speed
            if (velocity.x >= maxSpeed)
            {
                velocity.x = maxSpeed;
            }
            else
            {
                velocity.x = velocity.x + maxSpeed * Time.deltaTime* 10.0f;
            }
  
        }
        // check if we are pressing left key
        else if (Input.GetKey(leftKey))
        {
            // check if velocity is lass than Max Speed, if yes then increase speed.
            if (velocity.x <= -maxSpeed)
            {
                velocity.x = -maxSpeed;
            }
            else
            {
                velocity.x = velocity.x - maxSpeed * Time.deltaTime * 10.0f;
            }

        }
        // Stop Mario in the middle
        else {
            // Divides by 1.05 each physics step, then snaps below 0.1 to zero so the player does
            // not drift forever.
            velocity.x = velocity.x / 1.05f;

            if (Mathf.Abs(velocity.x) < 0.1f)
            {
                velocity.x = 0;
            }
        }


        // jump logic
        if (Input.GetKey(jumpKey) || Input.GetButton("Jump"))
        {
            // While the key is held within hasJumped's 0.2 second window, upward speed keeps
            // rising up to maxJumpVelocity, so holding gives a higher jump.
            if (hasJumped && velocity.y < maxJumpVelocity)
            {
                velocity.y += Time.deltaTime * jumpExtendForce;
                isOnGround = false;
            }
            else if (isOnGround)
            {
                // hasJumped stays true until StopJumping, so a grounded player cannot start a new
                // jump inside that 0.2 seconds.
                if (!hasJumped)
                {
                    JumpAudio.Play();

                    velocity.y = 10.0f;
                    isOnGround = false;
                    hasJumped = true;
                    Invoke("StopJumping", 0.2f);
                }

            }
        }


        // finally set Mario's velocity
        rb2D.velocity = velocity;


        var p = (Vector2)transform.position;

        // If Mario falls restart game
        if (p.y < -5f) {
            CallRestartGame();
        }


        // Clamps position instead of velocity, so the player is stopped dead at the left edge.
        if (p.x < xBound) {
            p.x = xBound;
        }

        transform.position = p;
    }

    private void StopJumping()
    {
        hasJumped = false;
    }


    public void CallRestartGame() {
        rb2D.velocity = Vector2.zero;
        GameInstance.GetComponent<SuperMarioGame>().RestartGame();
    }


    /// <summary>
    /// Steps walk frames every 0.1 seconds while there is horizontal input, and shows frame 0 when
    /// there is none.
    /// </summary>
    IEnumerator HandleAnimation()
    {
        int frame = 0;

        // Keep going forever
        while (true)
        {
            // If we are stationary start animation from the first frame
            if (Mathf.Abs(Input.GetAxis("Horizontal")) < 0.1f)
            {
                rend.sprite = sprites[0];
            }
            else
            {
                // Flip the sprite if we are going backward
                rend.flipX = Input.GetAxis("Horizontal") < 0;

                rend.sprite = sprites[frame];

                yield return new WaitForSeconds(0.1f);

                frame = frame + 1;
                if (frame >= sprites.Length)
                {
                    frame = 0;
                }

                
                print(frame);
            }

            yield return null;
        }
    }

    // Detect when mario is on the ground
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only contacts whose normal points mostly upward count as ground, so walls and ceilings
        // do not allow a jump.
        if (Vector2.Dot(collision.contacts[0].normal, Vector2.up) > 0.2f)
        {
            isOnGround = true;

       
        }
    }

    /// <summary>
    /// Leaving any collider clears ground contact, even while another collider is still being
    /// touched.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        isOnGround = false;
    }
}
