/*
 * Plays the round intro. After two seconds it swaps the round graphic for the fight graphic, plays
 * the sound, and flashes the fight image. After another second it shrinks the image to nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MK_StartSequnce : MonoBehaviour
{
    public RectTransform round;
    public RectTransform fight;

    public Image fightImage;

    public AudioSource source;

    public Texture2D texture;

    Sprite[] sprites;

    // Start is called before the first frame update
    void Start()
    {
        sprites = Resources.LoadAll<Sprite>(texture.name);
        StartCoroutine(StartSeq());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator StartSeq()
    {
        yield return new WaitForSeconds(2);
        round.gameObject.SetActive(false);
        fight.gameObject.SetActive(true);
        source.Play();
        // Flashing swaps the first two sprites every 0.1 s and never stops by itself, so it keeps
        // running after the shrink.
        StartCoroutine(Flashing());
        float t = 1;
        yield return new WaitForSeconds(1);
        while (t > 0)
        {
            t -= Time.deltaTime;
            // The scale falls linearly from 1 to 0 over about one second of frame time.
            fight.localScale = Vector3.one * t;
            yield return null;
        }
        
    }

    IEnumerator Flashing()
    {
        while (true)
        {
            fightImage.sprite = sprites[0];
            yield return new WaitForSeconds(0.1f);
            fightImage.sprite = sprites[1];
            yield return new WaitForSeconds(0.1f);
        }

    }
}
