/*
 * Drives an enemy with coroutines created once in Start, so the same instances are stopped and
 * later resumed where they left off. Animate picks directional sprites, and Patrol walks the
 * waypoints while alertness builds whenever the player is in sight. Chase follows the player for
 * about a second and then hands off to ShootAnim, which restarts Chase and Animate. GetHit stops
 * everything and runs GettingHit, which lowers health and then either shows the death sprite and
 * disables the agent or resumes the chase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Wolf_AI : MonoBehaviour
{

    public AudioSource dieAudio1;
    public AudioSource dieAudio2;

    public SpriteRenderer rend;

    public Texture2D texture;

    public GameObject player;

    public Transform[] waypionts;

    IEnumerator walkAnimation;
    IEnumerator patrol;
    IEnumerator chase;
    IEnumerator shootAnim;


    Sprite[] sprites;
    int frame = 0;

    NavMeshAgent agent;

    private int health = 100;

    float alertness = 0;



    // Start is called before the first frame update
    void Start()
    {

        AudioSource[] aus = GetComponents<AudioSource>();
        dieAudio1 = aus[0];
        dieAudio2 = aus[1];

        sprites = Resources.LoadAll<Sprite>(texture.name);

        agent = GetComponent<NavMeshAgent>();


        walkAnimation = Animate();
        patrol = Patrol();
        chase = Chase();
        shootAnim = ShootAnim();

        StartCoroutine(walkAnimation);
        StartCoroutine(patrol);
    }

    IEnumerator Animate()
    {

        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            // frame advances by 8 each tick, and the angle to the player adds an offset in
            // 45-degree steps. With frame 16 and the player 90 degrees to the right, a is -90, the
            // offset is -2 and the index is 14. An index of 40 or more has 40 subtracted and
            // resets frame to 0.
            frame += 8;


            float a = Vector3.Angle((player.transform.position - transform.position), transform.forward);
            if (Vector3.Dot((player.transform.position - transform.position), transform.right) > 0)
            {
                a *= -1;    
            }

            int i = frame + Mathf.RoundToInt(a / 45f);

            if (i >= 40)
            {
                i -= 40;
                frame = 0;
            }


            rend.sprite = sprites[i];

            // Change the direction to always look in the direction it is moving
            if (agent.velocity.magnitude > 0.1f)
            {
                transform.forward = agent.velocity;
            }
        }

    }

    IEnumerator Patrol()
    {

        int wayPointIndex = 0;

        while (true)
        {

            agent.SetDestination(waypionts[wayPointIndex].position);

            // check if we are close to  wallpoint
            if (Vector3.Distance(transform.position, waypionts[wayPointIndex].position) < 1.0f)
            {
                // A waypoint counts as reached within 1 unit, and the index wraps back to the
                // first waypoint.
                wayPointIndex++;

                if (wayPointIndex >= waypionts.Length)
                {
                    wayPointIndex = 0;
                }
            }

            yield return new WaitForSeconds(0.1f);
            alertness -= Time.deltaTime * 5.0f;

            if (alertness < 0.0f)
            {
                alertness = 0.0f;
            }

            Debug.DrawRay(transform.position + Vector3.up, player.transform.position - transform.position - Vector3.up);


            RaycastHit hitInfo;

            if (Physics.Raycast(transform.position + Vector3.up, player.transform.position - transform.position - Vector3.up, out hitInfo, 10.0f))
            {
              
                if (hitInfo.collider.gameObject == player)
                {
                    // At 60 fps each sighting adds about 0.67 and each tick removes about 0.08, so
                    // two ticks in a row push alertness past 1 and switch from patrol to chase.
                    alertness += Time.deltaTime * 40f;

                    if (alertness > 1.0f)
                    {

                        StopCoroutine(patrol);
                        StartCoroutine(chase);
                    }

                }

            }

        }

    }

    IEnumerator Chase()
    {

        float time = 0f;

        print("Chase");
        while (true)
        {
            print(time);

            time += Time.deltaTime;
            agent.SetDestination(player.transform.position);

          
            // After more than a second of summed frame time the agent stops in place, walking
            // stops and shooting starts. Chase stops itself, so a later restart resumes from here
            // with time already reset.
            if (time > 1f ){
                time = 0f;
                agent.SetDestination(transform.position);


                StartCoroutine(shootAnim);

                StopCoroutine(walkAnimation);

                StopCoroutine(chase);

            }
            yield return null;
        }
    }

    IEnumerator ShootAnim()
    {

        int sprite = 47;

        float time = 0f;

        // Alternates sprites 47 and 48 with random waits of up to 0.2 seconds. time grows 0.1 per
        // sprite, so after about ten sprites it passes 1, and the coroutine restarts chase and
        // walk and then stops itself.
        while(time < 2f)
        {

            
            rend.sprite = sprites[sprite];

            sprite++;
            if( sprite >= 49)
            {
                sprite = 47;
            }

            time += 0.1f;
            yield return new WaitForSeconds(Random.value * 0.2f);
            
            if (time > 1f)
            {
                time = 0f;


                print("Start Chase");
                StartCoroutine(chase);


                print("Start Walk");
                StartCoroutine(walkAnimation);

                print("Stop Shoot");
                StopCoroutine(shootAnim);
            }
        }



    }


    public void GetHit()
    {
        
        if(health > 0)
        {
            StopAllCoroutines();
            StartCoroutine(GettingHit());

        }
        
    }
    IEnumerator GettingHit()
    {

        rend.sprite = sprites[42];

        // From 100, three hits leave 22 and the fourth leaves -4, which is the first value below
        // 0. GetHit ignores hits once health is 0 or less.
        health -= 26;



        if(health < 0)
        {

            int rand = Random.Range(0, 2);

            if(rand == 0){
                dieAudio1.Play();
            }
            else {
                dieAudio2.Play();
            }
            rend.sprite = sprites[44];

            StopAllCoroutines();
            agent.enabled = false;
            yield return null;
        }


        agent.destination = transform.position;

        yield return new WaitForSeconds(0.2f);



        print("Start Chase");
        StartCoroutine(chase);


        print("Start Walk");
        StartCoroutine(walkAnimation);

    }
}
