using UnityEngine;

/// <summary>
/// Drives the character from the vertical and horizontal axes, with footsteps audio and an animator
/// Speed value.
/// </summary>
public class Bobby_Controller : MonoBehaviour
{


    public AudioSource footstepsAudio;

    public Animator anim;

    public Rigidbody rb;

    float desiredSpeed;

    // Start is called before the first frame update
    void Start()
    {
        footstepsAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // Spawn back on the ground if bobby falls...
        if (transform.position.y <= -1.0f) {
            var p = transform.position;
            p.y = 0.0f;
            transform.position = p;
        }


        

        // Footsteps start only when not already playing, so the clip is not restarted every frame
        // while moving.
        if (!footstepsAudio.isPlaying && Input.GetAxis("Vertical") != 0) {
            footstepsAudio.Play();
        }
        else if (Input.GetAxis("Vertical") == 0) {
            footstepsAudio.Stop();
        }

        // Smoothly change the speed of the character
        desiredSpeed = Mathf.Lerp(desiredSpeed, Input.GetAxis("Vertical"), Time.deltaTime * (Input.GetAxis("Vertical") > desiredSpeed ? 2 : 20) );


        transform.Rotate(Vector3.up * Input.GetAxis("Horizontal") * Time.deltaTime * 180.0f);

        anim.SetFloat("Speed", desiredSpeed * 2);

    }

    private void FixedUpdate()
    {
        // Velocity is set in FixedUpdate, where deltaTime is the fixed step; a desiredSpeed of 1
        // at a 0.02 step gives a speed of 4.
        rb.velocity = transform.forward * desiredSpeed * Time.deltaTime * 200.0f;
    }
}
