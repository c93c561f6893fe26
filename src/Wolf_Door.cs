/*
 * Slides the door model sideways when the player object enters the trigger and back when it
 * leaves. Each event stops the running coroutine first, so only one motion drives the door.
 * Opening targets 1.8 units along the model's negative right axis from the position saved in
 * Start, and closing returns to that position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wolf_Door : MonoBehaviour
{

    private Vector3 startPos;

    public GameObject doorModel;

    public AudioSource openAudio;

    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        openAudio = GetComponent<AudioSource>();
        startPos = doorModel.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnTriggerEnter(Collider other) {

        if (other.gameObject == player) {
            StopAllCoroutines();
            StartCoroutine(OpenDoor());
        }

    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject == player) {
            StopAllCoroutines();
            StartCoroutine(DoorClose());
        }

      
    }

    IEnumerator OpenDoor() {
        openAudio.Play();

        // Opening starts from wherever the door currently sits, so a half-closed door reopens
        // smoothly.
        var start = doorModel.transform.position;

        float lerpTime = 0f;

        while (lerpTime < 1f) {
            lerpTime += Time.deltaTime;
            // lerpTime passes 1 after about a second, and Vector3.Lerp clamps t, so the last frame
            // lands exactly on the target.
            doorModel.transform.position = Vector3.Lerp(start, startPos + doorModel.transform.right * -1.8f, lerpTime);
            yield return null;
        }

    }

    IEnumerator DoorClose() {

        // Starting from the current position lets a partly open door close from wherever it
        // stopped.
        var start = doorModel.transform.position;

        float lerpTime = 0f;

        while (lerpTime < 1f) {
            lerpTime += Time.deltaTime;
            doorModel.transform.position = Vector3.Lerp(start, startPos, lerpTime);
            yield return null;
        }

    }
}
