/*
 * Point-and-click movement for a NavMeshAgent character. Static fields hold shared state:
 * isRotating from Camera_Controller, isConversation from ConversationSystem, and pointedObject
 * from Interact_Object hover. On mouse release, unless over UI, in a conversation or dragging the
 * view, it walks to the hovered interactable and triggers it, or sends the agent to the raycast
 * hit. Touches retarget the agent every frame. The character faces its velocity and the animator
 * gets its speed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class Player_Controller : MonoBehaviour
{
    public static bool isRotating;
    public static bool isConversation;

    public NavMeshAgent agent;
    public Camera mainCam;

    public static Interact_Object pointedObject;

    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // Statics outlive scene loads, so a stale hovered object is cleared here.
        pointedObject = null;
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (EventSystem.current.IsPointerOverGameObject() || (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) || isConversation) return;

        anim.SetFloat("Speed", agent.velocity.magnitude);

        if (Input.GetMouseButtonUp(0))
        {
            if (isRotating) return;
            // Cancels a pending WalkToObject, so a new click replaces the old target.
            StopAllCoroutines();

            if (pointedObject != null)
            {
                StartCoroutine(WalkToObject(pointedObject));
                return;
            }


            

            RaycastHit hit;

            if (Physics.Raycast(mainCam.ScreenPointToRay(Input.mousePosition), out hit))
            {
                agent.SetDestination(hit.point);
            }
        }

        // Runs every frame any touch is down, so a held finger keeps retargeting the agent.
        if (Input.touchCount > 0)
        {
            if (isRotating) return;

            Touch touch = Input.GetTouch(0);
            RaycastHit hit;
            
            if (Physics.Raycast(mainCam.ScreenPointToRay(touch.position), out hit))
            {
                agent.SetDestination(hit.point);
            }
        }

        // Skips near-zero velocity, for which LookRotation has no usable direction.
        if (agent.velocity.magnitude > 0.1f)
        {
            transform.rotation = Quaternion.LookRotation(agent.velocity);
        }
    }

    IEnumerator WalkToObject(Interact_Object target)
    {
        
        agent.SetDestination(target.interactPoint.position);
        // Waits until within 0.3 units. If the point is never reached, only a later click, which
        // stops coroutines, ends the wait.
        while (Vector3.Distance(transform.position, target.interactPoint.position) > 0.3f)
        {
            yield return null;
        }
        Vector3 lookAtTarget = target.transform.position;
        // Flattening the height turns the character only around its vertical axis.
        lookAtTarget.y = transform.position.y;
        transform.LookAt(lookAtTarget);

        yield return new WaitForSeconds(0.5f);
        target.Interact();
    }
}
