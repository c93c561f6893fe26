using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scales the single canvas to the screen width against a 1920 reference, times a per-level offset.
/// </summary>
public class UI_Scaler : MonoBehaviour
{

    static int lastLevel = -1;

    public float[] scaleOffsets = new float[1];

    int currentLevel;


    Canvas canvas;
    // Start is called before the first frame update
    void Start()
    {

        currentLevel = SceneManager.GetActiveScene().buildIndex;

        // Assumes only one canvas per level...
        canvas = FindObjectOfType<Canvas>();

        // Scale the UI by the size of the monitor and no other device...
        canvas.scaleFactor = (Screen.width / 1920.0f) * scaleOffsets[currentLevel];

        lastLevel = currentLevel;
        print(string.Format("Scale is: {0} for level {1}", (Screen.width / 1920.0f) * scaleOffsets[currentLevel], currentLevel));
    }
}
