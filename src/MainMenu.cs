/*
 * Keyboard title menu. From the main panel the play key loads the pong scene and the credits key
 * shows credits. On credits only the back key works, and it returns to the main panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public KeyCode playKey;
    public KeyCode creditsKey;
    public KeyCode backKey;
    public GameObject mainPanel;
    public GameObject creditsPanel;

    private bool inMainScreen = true;
    // Start is called before the first frame update
    void Start()
    {
        // Forces a known starting state whatever the panels' scene setup is.
        SwitchScreen(false);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true while held, so these fire every frame the key is down. The inMainScreen
        // checks keep each key to its own screen.
        if (Input.GetKey(playKey) && inMainScreen)
        {
            SceneManager.LoadScene("Scenes/PongScene");
        }
        else if(Input.GetKey(backKey) &&!inMainScreen)
        {
            SwitchScreen(false);
        }
        else if (Input.GetKey(creditsKey) && inMainScreen)
        {
            SwitchScreen(true);
        }
    }

    void SwitchScreen(bool toCredits)
    {
        if (toCredits)
        {
            mainPanel.SetActive(false);
            creditsPanel.SetActive(true);
            inMainScreen = false;
        }
        else
        {
            creditsPanel.SetActive(false);
            mainPanel.SetActive(true);
            inMainScreen = true;
        }
    }
}
