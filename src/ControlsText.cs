using UnityEngine;
using TMPro;

/// <summary>
/// Removes its object after lifetime seconds, used to show the controls briefly.
/// </summary>
public class ControlsText : MonoBehaviour
{
    public float lifetime;

    TextMeshProUGUI text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        lifetime -= Time.deltaTime;

        if (lifetime <= 0) {
            Destroy(gameObject);
        }
    }
}
