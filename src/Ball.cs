/*
 * Moves the pong ball. Two seconds after start it is pushed diagonally downward toward a randomly
 * chosen side, and each collision plays one of two sounds. A paddle hit also rebuilds the velocity
 * from the ball's own speed and the paddle's vertical speed. RestartGame re-centres the ball,
 * stops it, and relaunches it after one second.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public AudioSource wallHitAudio;
    public AudioSource paddleHitAudio;

    public float speed;

    Rigidbody2D rb2D;
    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        Invoke("GoBall", 2);

        // Needs at least two AudioSources on this object. The first becomes the wall sound and the
        // second the paddle sound, replacing any Inspector assignment.
        AudioSource[] a = GetComponents<AudioSource>();
        wallHitAudio = a[0];
        paddleHitAudio = a[1];
    }

    // Update is called once per frame
    void Update()
    { 
    }

    void GoBall()
    {
        // The int overload of Random.Range excludes the maximum, so it returns 0 or 1 and each
        // side is picked half the time.
        if (Random.Range(0, 2) < 1) //rand: 0-1
        {
            rb2D.AddForce(new Vector2(20, -15));
        }
        else
        {
            rb2D.AddForce(new Vector2(-20, -15));
        }
    }

    void ResetBall()
    {
        transform.position = Vector2.zero;
        rb2D.velocity = Vector2.zero;
    }

    void RestartGame()
    {
        ResetBall();
        Invoke("GoBall", 1);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.CompareTag("Player"))
        {
            paddleHitAudio.Play();
            Vector2 vel;
            vel.x = rb2D.velocity.x;
            // The vertical speed blends half the ball's own with a third of the paddle's. For
            // example, ball y 4 and paddle y 6 give 2 + 2 = 4, and the whole vector, x included,
            // then grows by 1.2.
            vel.y = (rb2D.velocity.y / 2) + (coll.collider.attachedRigidbody.velocity.y / 3);
            vel *= 1.2f;
            rb2D.velocity = vel;
        }
        else
        {
            wallHitAudio.Play();
        }
    }
}
