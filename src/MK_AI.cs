/*
 * Drives the opponent in the fighting scene. The Idle coroutine loops idle frames while AI waits
 * three seconds, then repeatedly faces the player, walks closer when more than 3 units away, and
 * punches. MortalKombat_Controller calls GetPunched, which stops both and plays a hit reaction
 * that lowers health, knocks the fighter back and restarts them. At zero health the fighter falls
 * and endPanel appears. Sprites load from Resources by the texture's name and are addressed by
 * fixed frame indices.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MK_AI : MonoBehaviour
{
    public SpriteRenderer rend;
    public Texture2D texture;
    
    Sprite[] sprites;

    IEnumerator idle;
    IEnumerator ai;

    float distance = 2;
    public float health = 1;
    float anger = 0;
    public GameObject player;

    public Slider healthSlide;
    public GameObject endPanel;

    public GameObject controlsText;

    // Start is called before the first frame update
    void Start()
    {
        sprites = Resources.LoadAll<Sprite>(texture.name);
        idle = Idle();
        ai = AI();
        StartCoroutine(idle);
        StartCoroutine(ai);
        healthSlide.value = health;
    }

    // Update is called once per frame
    void Update()
    {

        // Only horizontal spacing matters. Punch uses it to decide whether its hit lands.
        distance = Mathf.Abs(transform.position.x - player.transform.position.x);
    }

    bool inAction;
    bool waitForStart = true;
    

    public void GetPunched(float force)
    {
        // This also cuts off any Punch mid-swing, so a hit interrupts the opponent's attack.
        StopAllCoroutines();
        StartCoroutine(GettingPunched(force));
    }

    IEnumerator GettingPunched(float force)
    {
        inAction = true;
        // Counts hits taken since the last punch finished. Above 3, AI punches at once, and below
        // 3 Punch waits 0.3 s first.
        anger++;
        rend.sprite = sprites[10];

        // For example, a player punch (3.5) removes about 0.078 and a kick (6) about 0.133, so
        // roughly eight kicks empty full health.
        health -= force / 45;
        healthSlide.value = health;

        if (health < 0)
        {
            health = 0;
            healthSlide.value = 0;
            transform.localEulerAngles = new Vector3(0, 0, 90);
            transform.position -= Vector3.up;
            yield return new WaitForSeconds(2);
            controlsText.SetActive(false);
            endPanel.SetActive(true);
            StopAllCoroutines();
            yield break;
        }

        float t = 0;

        while (t < 0.1f)
        {
            t += Time.deltaTime;
            // Knockback away from the player, at force * 4 units per second for 0.1 s. For
            // example, a kick of 6 moves about 2.4 units.
            transform.Translate(Vector3.right * Mathf.Sign(transform.position.x - player.transform.position.x) * force * 4 * Time.deltaTime);
            yield return null;
        }

        yield return new WaitForSeconds(0.4f);
        inAction = false;
        // The stored enumerators resume from their last yield rather than starting over, so the
        // opening three-second wait is not repeated.
        StartCoroutine(idle);
        StartCoroutine(ai);
    }
    

    IEnumerator Idle()
    {
        while (true)
        {
            // Plays frames 0 to 7, then 7 back to 1, at 0.1 s each as a ping-pong loop.
            for (int i = 0; i < 8; i++)
            {
                rend.sprite = sprites[i];
                yield return new WaitForSeconds(0.1f);
            }
            for (int i = 7; i > 0; i--)
            {
                rend.sprite = sprites[i];
                yield return new WaitForSeconds(0.1f);
            }
            yield return null;
        }
    }

    IEnumerator Punch()
    {
        inAction = true;
        StopCoroutine(idle);
        // The side is captured before the windup. The check at frame 11 lands the hit only if the
        // player is still on that side.
        int direction = transform.position.x - player.transform.position.x < 0 ? 1 : -1;
        if (anger < 3)
        {
            yield return new WaitForSeconds(0.3f);
        }
        MK_SoundManager.PlaySound(4);
        for (int i = 8; i < 15; i++)
        {
            rend.sprite = sprites[i];

            // Frame 11 is the contact frame, 0.3 s into the animation after any windup.
            if (i == 11)
            {
                if (distance < 4)
                {
                    if (direction == (transform.position.x - player.transform.position.x < 0 ? 1 : -1))
                    {
                        player.GetComponent<MortalKombat_Controller>().GetPunched();
                        if (player.GetComponent<MortalKombat_Controller>().health < 0.01f)
                        {
                            // Stops approaching once the player is down.
                            StopCoroutine(ai);
                        }
                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

        anger = 0;
        StartCoroutine(idle);
        inAction = false;
    }

    IEnumerator AI()
    {
        if (waitForStart)
        {
            yield return new WaitForSeconds(3f);
            waitForStart = false;
        }
        while (true)
        {
            if (anger > 3)
            {
                StartCoroutine(Punch());
                while (inAction)
                {
                    yield return null;
                }
            }
            // Faces the player each cycle by flipping the sprite.
            int direction = transform.position.x - player.transform.position.x < 0 ? 1 : -1;
            if (direction > 0)
            {
                rend.flipX = true;
            }
            else if (direction < 0)
            {
                rend.flipX = false;
            }

            if (distance > 3) //walk to player
            {
                float t = 0;
                while(t< 1)
                {
                    t += Time.deltaTime;
                    transform.Translate(Vector3.right * direction * Time.deltaTime * 4);
                    // Inside the walk this distance includes a 1-unit shift. The walk ends when it
                    // drops below 3 or after one second.
                    distance = Mathf.Abs(transform.position.x - player.transform.position.x-1);
                    if (distance < 3) break;
                    yield return null;
                }
            }

            // Punches every cycle whether or not it is close enough. Only the distance < 4 check
            // decides a hit.
            StartCoroutine(Punch());

            // Punch clears inAction at its end, so this waits out the full animation.
            while (inAction)
                yield return null;

            yield return new WaitForSeconds(0.5f);
        }

    }
}
