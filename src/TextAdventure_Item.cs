/*
 * One node of the adventure: the accepted answers, a hint, story text, an optional image and an
 * end flag.
 */
using UnityEngine;

public class TextAdventure_Item : MonoBehaviour
{
    public string[] inputs = new string[1];


    public string helpMessageForNextAction;
    [TextArea(3, 10)]
    public string content;

    public Sprite image;

    public bool isEnd;
}
