using UnityEngine;

/// <summary>
/// Follows the target only along x; y and z are kept so the camera never moves vertically or in
/// depth.
/// </summary>
public class FollowCamera : MonoBehaviour
{
    public GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Called each restart, because Mario is recreated and the old target is destroyed.
    /// </summary>
    public void setTarget(GameObject inTarget) {
        target = inTarget;
    }

    // Update is called once per frame
    void LateUpdate()
    {

        var oldPos = transform.position;

        var newpos = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * 5.0f);

        transform.position = new Vector3(newpos.x, oldPos.y, oldPos.z);

    }
}
