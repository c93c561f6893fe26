using UnityEngine;

public class ApplicationControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Caps rendering at 60 frames per second, so the per-frame Time.deltaTime steps elsewhere
        // stay near 1/60 s.
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Quit()
    {
        Application.Quit();
    }
}
