using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A trigger at the end of the level that loads nextScene when an object tagged Player enters it.
/// </summary>
public class FinishLine : MonoBehaviour
{

    public string nextScene;


    private Collider2D coll2D;
    // Start is called before the first frame update
    void Start()
    {
        coll2D = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D hitInfo) {

        // Check if player has fliish d the game!
        if (hitInfo.gameObject.tag == "Player") {

            SceneManager.LoadScene(nextScene);
        }
    }
  
}
