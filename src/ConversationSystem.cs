/*
 * Shows a dialogue panel driven by Speech_Option nodes. DisplayOption starts a coroutine that
 * slides a visible panel away along textAnimationCurve, swaps the text and option buttons, slides
 * the panel back in and sets Player_Controller.isConversation. An option named "Exit" closes the
 * box. An option named "Back" jumps to the Speech_Option two transforms up, or closes the box if
 * there is none. While a slide runs, isAnimating makes new requests return early. Each button
 * calls back into DisplayOption with its index into currentSpeechOptions.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ConversationSystem : MonoBehaviour
{
    public float buttonSize = 80;
    public float ySize = 1000;
    public float yOffset = 350;
    public float speed = 1;
    public RectTransform panel;
    public Transform buttonsCenter;
    public TextMeshProUGUI text;
    public TextMeshProUGUI nameText;
    public GameObject buttionOptionPrefab;
    public AnimationCurve textAnimationCurve;

    private Speech_Option[] currentSpeechOptions;

    private bool isShown = false;
    private bool isAnimating = false;

    [Header("Testing")]
    public Speech_Option testOption;

    private float yPosition = 0;

    Coroutine display;
    public void DisplayOption(Speech_Option option)
    {
        print("Displaying option");
        // Requests that arrive during a slide are dropped, not queued.
        if (isAnimating)
        {
            print("Is animating");
            return;
        }
        // An empty speakerName keeps the name already shown.
        if (option.speakerName != "")
        {
            nameText.text = option.speakerName;
        }
        display = StartCoroutine(iDisplayOption(option));
    }

    public void DisplayOption(int selection)
    {
        if (isAnimating) return;
        // The index comes from a button built by SetupButtons, so it refers to the current
        // currentSpeechOptions.
        display = StartCoroutine(iDisplayOption(currentSpeechOptions[selection]));
    }

    IEnumerator iDisplayOption(Speech_Option option)
    {
        // When the panel is hidden, yPosition starts at 0, so the slide-out loop is skipped.
        if (isShown) yPosition = 1;
        else yPosition = 0;

        while (yPosition > 0)
        {
            isAnimating = true;
            yPosition -= Time.deltaTime*speed;
            // With yPosition in 0..1, the panel's y is curve(y) * ySize + yOffset; for example 1
            // gives 1000 + 350 = 1350 with the defaults.
            panel.anchoredPosition = new Vector2(0, textAnimationCurve.Evaluate(yPosition) * ySize + yOffset);
            yield return null;
        }
        isAnimating = false;
        isShown = false;
        yPosition = 0;
        // Snaps to the exact resting spot, because the last frame step can undershoot below 0.
        panel.anchoredPosition = new Vector2(0, yPosition * ySize + yOffset);

        ClearButtons();

        if (option.name == "Exit")
        {
            StartCoroutine(CloseBox());
            yield break;
        }
        else if (option.name == "Back")
        {
            // The parent option is looked up two levels up the hierarchy, meaning options are
            // nested under a child of their parent option.
            if (option.transform.parent.parent.GetComponent<Speech_Option>() == null)
            {
                StartCoroutine(CloseBox());
                yield break;
            }
            option = option.transform.parent.parent.GetComponent<Speech_Option>();
            print(option.name);
        }

        text.text = option.content;
        currentSpeechOptions = option.speech_Options;

        SetupButtons();

        // Slides the panel in, with curve(0..1) * ySize + yOffset. For example, 1 gives 1350 with
        // the defaults.
        while (yPosition < 1)
        {
            isAnimating = true;
            yPosition += Time.deltaTime * speed;
            panel.anchoredPosition = new Vector2(0, textAnimationCurve.Evaluate(yPosition) * ySize + yOffset);
            yield return null;
        }
        isAnimating = false;
        isShown = true;
        yPosition = 1;
        panel.anchoredPosition = new Vector2(0, yPosition * ySize + yOffset);
        // The flag is set only once fully shown. It blocks Player_Controller and Camera_Controller
        // input.
        Player_Controller.isConversation = true;
    }

    IEnumerator CloseBox()
    {
        // When reached from iDisplayOption, isShown has already been cleared, so only the flag
        // reset at the end runs.
        if (isShown)
        {
            yPosition = 1;
            isAnimating = true;
            while (yPosition > 0)
            {
                yPosition -= Time.deltaTime * speed;
                // This slide leaves out yOffset, so it rests at curve(0) * ySize.
                panel.anchoredPosition = new Vector2(0, textAnimationCurve.Evaluate(yPosition) * ySize);
                print("Closing");
                yield return null;
            }
            yPosition = 0;
            panel.anchoredPosition = new Vector2(0, yPosition * ySize);
            isAnimating = false;
            isShown = false;
            print("Closed");
        }
        // The flag is cleared even if the panel was not shown, which gives input back to the
        // player and camera.
        Player_Controller.isConversation = false;
    }

    void ClearButtons()
    {
        // Destroy is deferred to the end of the frame, so childCount and the indices stay stable
        // during this loop.
        for (int i = 0; i < buttonsCenter.childCount; i++)
        {       
            Destroy(buttonsCenter.GetChild(i).gameObject);
        }
    }

    void SetupButtons()
    {
        for (int i = 0; i < currentSpeechOptions.Length; i++)
        {
            var a = Instantiate(buttionOptionPrefab, buttonsCenter);
            RectTransform rect = a.GetComponent<RectTransform>();
            var t = a.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            t.text = currentSpeechOptions[i].name;
            // Buttons stack downward buttonSize apart. For example, index 2 sits at y = -160.
            rect.anchoredPosition = new Vector2(0, -i * buttonSize);
            a.name = i.ToString();
            a.GetComponent<Speech_Button>().option = i;
            // The lambda reads the index stored on the Speech_Button when clicked.
            a.GetComponent<Button>().onClick.AddListener(() => {DisplayOption(a.GetComponent<Speech_Button>().option);});
        }
    }
}
