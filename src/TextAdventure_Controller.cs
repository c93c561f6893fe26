/*
 * Runs a text adventure over a hierarchy of TextAdventure_Item objects, showing the active item's
 * content and image and offering its child items as choices. Submit compares typed text, ignoring
 * case, against each child's inputs and moves down on a match. "go back" moves up to the parent
 * item. An item marked isEnd loads the next scene after four seconds. Any key press while clear is
 * set focuses the input field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

using UnityEngine.SceneManagement;


public class TextAdventure_Controller : MonoBehaviour
{

    TextAdventure_Item activeItem;
   
    List<TextAdventure_Item> options = new List<TextAdventure_Item>();

    public TextMeshProUGUI displayText;
    public TMP_InputField inputField;

    /// <summary>
    /// True while the input field needs focusing again; Return sets it back after a submission.
    /// </summary>
    bool clear = true;

    public Image displayImage;

    public string nextScene;

    int mistakesCount = 0;

    // Start is called before the first frame update
    void Start()
    {
        activeItem = GetComponent<TextAdventure_Item>();
        UpdateOptions();
    }

    // Update is called once per frame
    void Update()
    {
        // If the player position the input feild if not already selected...
        if (Input.anyKeyDown && clear) {
            clear = false;
            inputField.Select(); 
            inputField.ActivateInputField();
            return;
        }

        if (Input.GetKeyDown(KeyCode.Return)) {
            clear = true;
        }






    }

    private void UpdateOptions() {
       
        // A leaf item keeps the previous options list, so answers matching the earlier item's
        // children still work.
        if (activeItem.transform.childCount > 0) {
            options = new List<TextAdventure_Item>();

            for (int i = 0; i < activeItem.transform.childCount; i++) {
                print(string.Format("Child {0} is {1}", i, activeItem.transform.GetChild(i).name));
                options.Add(activeItem.transform.GetChild(i).GetComponent<TextAdventure_Item>());
            }

        }

        displayText.text = activeItem.content;

        if (activeItem.image != null) {
            displayImage.sprite = activeItem.image;
        }

    }

    public void Submit(string _input) {

        print(_input);

        if (_input.ToLower() == "go back") {
            // Go back to the tp of Hierarchy

            if (activeItem.transform.parent && activeItem.transform.parent.GetComponent<TextAdventure_Item>()) {
                // Moves only if the parent also has a TextAdventure_Item, so the root item cannot
                // go back further.
                activeItem = activeItem.transform.parent.GetComponent<TextAdventure_Item>();
                UpdateOptions();
            }
            else {
                inputField.text = "You cannot";
            }
        }
        else {
            for (int i = 0; i < options.Count; i++) {
                for (int j = 0; j < options[i].inputs.Length; j++) {

                    if (options[i].inputs[j].ToLower() == _input.ToLower()) {
                        mistakesCount = 0;
                        activeItem = options[i];
                        UpdateOptions();

                        inputField.text = "OK";

                        if (activeItem.isEnd) {
                            StartCoroutine(End());
                        }

                        return;
                    }
                };
            }

            mistakesCount++;

            // Every third wrong answer in a row shows the item's hint, if it has one, so the 3rd,
            // 6th and 9th misses get it. A match resets the count.
            if (mistakesCount % 3 == 0 && activeItem.helpMessageForNextAction.Length > 0) {
                inputField.text = activeItem.helpMessageForNextAction;
            }
            else {
                inputField.text = "I don't understand";
            }
        }

        
    }

    IEnumerator End() {
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene(nextScene);
    }
}
