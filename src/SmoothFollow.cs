using UnityEngine;


/// <summary>
/// Eases toward a point one unit above the target each frame, so the camera trails behind fast
/// movement.
/// </summary>
public class SmoothFollow : MonoBehaviour
{

    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        transform.position = Vector3.Lerp(transform.position, target.position + Vector3.up, Time.deltaTime * 5.0f);

    }
}
