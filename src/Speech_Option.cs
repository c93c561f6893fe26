using UnityEngine;

/// <summary>
/// A dialogue node; its child objects that carry Speech_Option are the replies that can follow it.
/// </summary>
public class Speech_Option : MonoBehaviour {

    public string speakerName = ""; //Insert The name of the character speaking

    [TextArea(3,30)]
    public string content; //Insert the chraracter's speech

    [HideInInspector]
    public Speech_Option[] speech_Options; //Hide the speech options

    public void Awake() { //Awake to indicate the speech options
        // Sized to the child count, so a child without Speech_Option leaves a null entry.
        speech_Options = new Speech_Option[transform.childCount];

        for (int i = 0; i < transform.childCount; i++) //See how many choices the player will have, and how many diiferent outcomes will be available
        {
            speech_Options[i] = transform.GetChild(i).GetComponent<Speech_Option>();
        }
    }


}
