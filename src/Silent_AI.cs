/*
 * Keeps the NavMeshAgent idle for 4.5 seconds, then plays a sound and sends the agent to the
 * player's position every frame while its speed ramps up. Touching an object tagged "Player" loads
 * the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class Silent_AI : MonoBehaviour
{
    NavMeshAgent agent;

    public AudioSource awakeAudio;

    public string nextScene;

    public Transform player;

    bool isAwake = false;


    // Start is called before the first frame update
    void Start()
    {
        awakeAudio = GetComponent<AudioSource>();
        agent = GetComponent<NavMeshAgent>();

        

        Invoke("WakeUp", 4.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isAwake) {
            agent.destination = player.position;
        }
    }

    private void WakeUp() {
        isAwake = true;
        awakeAudio.Play();

        StartCoroutine(Speedup());
    }

    IEnumerator Speedup() {
        float increment = 0.0f;

        // increment grows by 1.6 per second until it reaches 30, which takes about 18.75 seconds
        // and raises the speed from 2.8 to 4.8.
        while (increment < 30f) {
            increment += Time.deltaTime * 1.6f;
            agent.speed = 2.8f + increment / 15f;
            yield return null;
        }
    }


    private void OnTriggerEnter(Collider hitInfo) {
        if (hitInfo.gameObject.tag == "Player") {
            SceneManager.LoadScene(nextScene);
        }
    }

}
