using UnityEngine;


/// <summary>
/// Hazard that waits one second at startPosition, then moves right at a fixed speed and restarts
/// the player on contact.
/// </summary>
public class PaddleEnemy : MonoBehaviour
{
    public Vector2 startPosition;

    public float speed;


    private Rigidbody2D rb2D;
    private BoxCollider2D coll2D;
    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        coll2D = GetComponent<BoxCollider2D>();

        ResetPosition();

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D hitInfo) {

        // check if the player has been hit
        if (hitInfo.gameObject.tag == "Player") {

            hitInfo.SendMessage("CallRestartGame", 1.0f, SendMessageOptions.RequireReceiver);

        }
    }


    void StartChase() {
        var vel = Vector2.zero;
        vel.x = speed;

        rb2D.velocity = vel;


    }


    public void ResetPosition() {
        transform.position = startPosition;
        // rb2D is null when ResetPosition runs before Start, so the velocity reset is skipped
        // then.
        if(rb2D)
            rb2D.velocity = Vector2.zero;

        // Each call schedules another StartChase, so calling it again before one second passes
        // leaves two pending.
        Invoke("StartChase", 1.0f);
    }


}
