using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Toggles the text between fully shown and fully hidden, showTime seconds visible then hiddenTime
/// seconds invisible.
/// </summary>
public class BlinkingText : MonoBehaviour
{
    private TextMeshProUGUI text;

    public float hiddenTime = 0.6f;
    public float showTime = 1;

    private float timeElapsed = 0;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;
        if (text.alpha > 0 && timeElapsed > showTime)
        {
            timeElapsed = 0;
            text.alpha = 0;
        }
        else if (text.alpha < 0.1f && timeElapsed > hiddenTime)
        {
            timeElapsed = 0;
            text.alpha = 1;
        }
    }
}
