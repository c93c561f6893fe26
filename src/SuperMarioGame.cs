/*
 * Creates a fresh Mario on start and on every restart. A restart first plays the old Mario's death
 * sound and destroys him, then points the follow camera at the new one and resets the paddle
 * enemy.
 */
using UnityEngine;

public class SuperMarioGame : MonoBehaviour
{

    public GameObject MarioObject;
    public GameObject PaddleEnemy;

    GameObject MarioInstance;

    FollowCamera followCamera;


    // Start is called before the first frame update
    void Start()
    {
        followCamera = GetComponent<FollowCamera>();
        RestartGame();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RestartGame() {

        if (MarioInstance) {
            MarioInstance.GetComponent<Mario>().DeathAudio.Play();
            Destroy(MarioInstance);
        }


        MarioInstance = Instantiate(MarioObject);
        // Mario calls RestartGame through this reference when he falls or is hit.
        MarioInstance.GetComponent<Mario>().GameInstance = gameObject;

        followCamera.setTarget(MarioInstance);

        PaddleEnemy.GetComponent<PaddleEnemy>().ResetPosition();
    }
}
