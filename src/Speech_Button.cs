/*
 * Holds only an option number.
 */
using UnityEngine;
public class Speech_Button : MonoBehaviour
{

    public int option;
}
