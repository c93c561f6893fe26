/*
 * Each frame copies the first camera found, so this object always faces the view.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public Camera mainCam;

    void Start()
    {
        mainCam = FindObjectOfType<Camera>();
    }

    void Update()
    {
        transform.rotation = mainCam.transform.rotation;
    }
}
