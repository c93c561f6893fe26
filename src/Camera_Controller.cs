/*
 * Orbits and zooms the view from touch input. One finger yaws this object and tilts tiltCenter,
 * and two fingers pinch to move camCenter along its local Z. Input is ignored over UI or during a
 * conversation. Each frame it resets Player_Controller.isRotating and sets it again only for a
 * one-finger drag, so the player's tap-to-move can skip drags.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Camera_Controller : MonoBehaviour
{
    public Transform tiltCenter;
    public Transform camCenter;
    public float orbitSpeed = 5f;

    private Vector2 startMousePos = Vector2.zero;
    private Vector2 startTouchPos = Vector2.zero;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (EventSystem.current.IsPointerOverGameObject() || (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) || Player_Controller.isConversation) return;

        Player_Controller.isRotating = false;
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startTouchPos = Input.GetTouch(0).position;
            }

            // The drift is measured from where the touch began, not from the last frame.
            Vector2 dist = Input.GetTouch(0).position - startTouchPos;

            Vector2 delta = Input.GetTouch(0).deltaPosition;
            transform.Rotate(0, -delta.x * Time.deltaTime * orbitSpeed, 0);
            tiltCenter.Rotate(-delta.y * Time.deltaTime * orbitSpeed, 0, 0);
            // Any drift over one pixel from the start counts as rotating, so a still tap stays a
            // move command.
            Player_Controller.isRotating = dist.magnitude > 1;
        }
        if (Input.touchCount == 2)
        {
            var a = Input.GetTouch(0);
            var b = Input.GetTouch(1);
            var prevDistance = ((a.position - a.deltaPosition) - (b.position - b.deltaPosition)).magnitude;
            // This is the change in finger spacing since the last frame. Spreading the fingers
            // gives a positive value and moves camCenter forward.
            var distance = (a.position - b.position).magnitude - prevDistance;
            camCenter.Translate(0, 0, distance * Time.deltaTime * orbitSpeed);
        }
    }
}
