/*
 * Spawns both paddles and the ball, gives the enemy paddle the ball's transform, and keeps the
 * scores in static fields so Wall can report goals through the static Score method. Each
 * LateUpdate checks for a winner. A player win destroys the play objects and the UI, plays the
 * cutscene and loads the next scene after 5.5 seconds. An enemy win zeroes the scores and resets
 * the ball. It also widens the ball's horizontal speed when the ball travels too steeply.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class PongGame : MonoBehaviour
{
	public int winningScore = 5;

	/// <summary>
	/// These are static, so Start zeroes them each time the scene begins.
	/// </summary>
	static public int playerScore = 0;
	static public int enemyScore = 0;

	private GUIStyle scoreStyle = new GUIStyle();

	public string nextScene;

	public GameObject playerPaddle;
	public GameObject enemyPaddle;
	public GameObject ball;
	public GameObject CutsceneTimeline;

	public Vector2 playerStartPos;
	public Vector2 enemyStartPos;

	private GameObject ballInst;

	private bool gameEnded = false;

	private GameObject player;
	private GameObject enemy;

	public GameObject UI;

	// Use this for initialization
	void Start()
	{
		playerScore = 0;
		enemyScore = 0;

		scoreStyle.fontSize = 20;

		player = Instantiate(playerPaddle);
		enemy = Instantiate(enemyPaddle);
		ballInst = Instantiate(ball);

		enemy.GetComponent<Paddle>().ball = ballInst.transform;

		ballRB = ballInst.GetComponent<Rigidbody2D>();

		ballInst.transform.position = Vector2.zero;

		player.transform.position = playerStartPos;
		enemy.transform.position = enemyStartPos;

		// Copies the inspector text fields into the static fields so that the static Score method
		// can update them.
		sPlayerScoreText = playerScoreText;
		sEnemyScoreText = emenyScoreText;
	}		

	private void LateUpdate() {
		if (!gameEnded) {

			if (playerScore >= winningScore) {
				EndGame(true);
				return;
			}

			if (enemyScore >= winningScore) {
				EndGame(false);
				return;
			}

		}

		// Prevents nearly vertical balls
		if (ballRB && Mathf.Abs(ballRB.velocity.x) < 2.0f && Mathf.Abs(ballRB.velocity.x) > 0.1f) {
			// Doubles horizontal speed whose size lies between 0.1 and 2, so (1.5, 6) becomes (3,
			// 6). A speed of 0.1 or less in size is left alone.
			Vector2 vel = ballRB.velocity;
			vel.x *= 2;
			ballRB.velocity = vel;
		}
		
	}

	private void EndGame(bool hasPlayerWon){
		if (hasPlayerWon) {
			Destroy(player);
			Destroy(enemy);
			Destroy(ballInst);

			Instantiate(CutsceneTimeline);

			Destroy(UI);
			Invoke("TransitionScenes", 5.5f);
			gameEnded = true;

		}
		else {
			playerScore = 0;
			enemyScore = 0;

			sPlayerScoreText.text = "0";
			sEnemyScoreText.text = "0";

			ballInst.SendMessage("RestartGame", null, SendMessageOptions.RequireReceiver);		
		}

	}

	static public void Score(int wallID)
	{
		// Wall ID 0 counts as a goal for the enemy, and any other ID scores for the player.
		if (wallID == 0)
			enemyScore++;
		else
			playerScore++;

		sPlayerScoreText.text = playerScore.ToString();
		sEnemyScoreText.text = enemyScore.ToString();
	}

	private void TransitionScenes() {
		SceneManager.LoadScene(nextScene);
	}

	public TextMeshProUGUI playerScoreText;
	static public TextMeshProUGUI sPlayerScoreText;

	public TextMeshProUGUI emenyScoreText;
	static public TextMeshProUGUI sEnemyScoreText;

	private Rigidbody2D ballRB;

}
