using UnityEngine;
using UnityEngine.SceneManagement;

public class End_Control : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void End()
    {
        // Loads build index 0, whichever scene is first in the build settings.
        SceneManager.LoadScene(0);
    }
}
