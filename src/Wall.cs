/*
 * When an object tagged "Ball" enters the trigger, plays the score sound, credits the goal by
 * wallID through PongGame.Score and tells the ball to restart.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	public AudioSource scoreAudio;

	public int wallID;

	private BoxCollider2D boxCol;

	// Use this for initialization
	void Start()
	{
		scoreAudio = GetComponent<AudioSource>();
		boxCol = GetComponent<BoxCollider2D>();

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter2D(Collider2D hitInfo)
	{
		if (hitInfo.gameObject.tag == "Ball")
		{
			scoreAudio.Play();
			PongGame.Score(wallID);
			hitInfo.gameObject.SendMessage("RestartGame", 1.0f, SendMessageOptions.RequireReceiver);
		}
	}
}
