/*
 * Moves the object directly through its transform, forward and back with W/S and turning with A/D.
 * On Space it plays a sound and casts a ray forward up to 100 units, and a hit on an object tagged
 * "AI" calls GetHit on that object's Wolf_AI.
 */
using UnityEngine;

public class Controller_Wolfenstein : MonoBehaviour
{

    public AudioSource shootAudio;


    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        shootAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // Remember to convert input movements into object space

        if (Input.GetKey(KeyCode.W)) {

            // Speed is 5 units per second, scaled by frame time so distance per second does not
            // depend on frame rate.
            transform.position += transform.forward * Time.deltaTime * 5.0f;
        
        }

        if (Input.GetKey(KeyCode.S)) {

            transform.position -= transform.forward * Time.deltaTime * 5.0f;
        
            
        }

        if (Input.GetKey(KeyCode.A)) {
            // Turning runs at 120 degrees per second, and a negative yaw turns left.
            transform.Rotate(0, -1.0f * Time.deltaTime * 120.0f, 0);

        }

        if (Input.GetKey(KeyCode.D)) {
            transform.Rotate(0, 1.0f * Time.deltaTime * 120.0f, 0);

        }


        // With no key held, any velocity left from collisions is cleared so the body does not
        // drift.
        if (Input.anyKey == false) {
            rb.velocity = Vector3.zero;
        }

        // Shoot Logic...
        if (Input.GetKeyDown(KeyCode.Space)) {

            shootAudio.Play();

            RaycastHit hitInfo;
            if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 100.0f)) {
                if (hitInfo.collider.gameObject.tag == "AI") {

                    hitInfo.transform.GetComponent<Wolf_AI>().GetHit();


                }
                
            }
        }
    }
}
