/*
 * Marks something clickable. Hovering registers it as Player_Controller.pointedObject, which makes
 * the player walk to interactPoint and call Interact. StartConversation passes its Speech_Option
 * to the scene's ConversationSystem.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class Interact_Object : MonoBehaviour
{
    
    public UnityEvent interactEvent;
    public Transform interactPoint;

    public Speech_Option converstaion;

    public void Interact()
    {
        interactEvent.Invoke();
        print("Interact");
    }

    public void StartConversation()
    {
        FindObjectOfType<ConversationSystem>().DisplayOption(converstaion);
    }

    private void OnMouseEnter()
    {
        Player_Controller.pointedObject = this;
    }
    private void OnMouseExit()
    {
        // Leaving always clears the static, even if another object set it since.
        Player_Controller.pointedObject = null;
    }
}
