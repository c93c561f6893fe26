/*
 * Pong paddle moved vertically through its Rigidbody2D velocity. The player paddle takes direction
 * from the Vertical axis. The other paddle runs AI, which sets direction from the ball's vertical
 * offset, scaled by a curve sampled on a five-second cycle and by horizontal distance. Update
 * applies direction * speed and clamps the position to ±boundY.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Paddle : MonoBehaviour
{
    public bool isPlayer;
    public KeyCode up = KeyCode.S;
    public KeyCode down = KeyCode.W;
    public float speed = 10;
    public float boundY = 5;
    public float maxHoldTime = 1.2f;
    public float holdTime;
    Vector3 previousPosition = Vector3.zero;
    private float direction = 0;
    public AnimationCurve animationCurve = new AnimationCurve();

    Rigidbody2D rb2d;
    public Transform ball;
    Rigidbody2D ballRB;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        if (!isPlayer)
        {
            StartCoroutine(AI());
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.position;

        if (isPlayer)
        {
            // The axis is negated, so positive Vertical input moves the paddle down.
            direction = -Input.GetAxis("Vertical");
        }


        Vector2 vel = rb2d.velocity;
        vel.y = direction * speed;
        rb2d.velocity = vel;

        // Clamps position by snapping back, while the velocity is left as set.
        if (pos.y > boundY)
        {
            pos.y = boundY;
        }
        if (pos.y < -boundY)
        {
            pos.y = -boundY;
        }
        transform.position = pos;

    }
    IEnumerator AI()
    {
        while (true)
        {
            float distance = transform.position.x - ball.position.x;

            float offset = ball.position.y - transform.position.y;

            // A change of direction waits up to 0.3 s at random, like a reaction delay.
            if (Mathf.Sign(direction) != Mathf.Sign(offset)) yield return new WaitForSeconds(Random.value * 0.3f);

            // distance is positive while the ball is left of the paddle. Once the ball is past it,
            // the value is held at 0.2, damping the response.
            distance = Mathf.Clamp(distance, 0.2f, 2);
            
            // For example, offset 1.5, curve 0.5 and distance 2 give 1.5, which is clamped to full
            // speed 1.
            direction = offset * animationCurve.Evaluate(Time.time % 5) * distance;
            direction = Mathf.Clamp(direction, -1, 1);

            previousPosition = ball.position;

            yield return null;
        }
    }
}
