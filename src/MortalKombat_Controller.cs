/*
 * Player fighter facing the opponent referenced by line. Update moves with the Horizontal axis
 * and, on key release, starts a punch, kick or block coroutine. Punch and kick play sprite ranges
 * slowed by stamina and call MK_AI.GetPunched when in range. MK_AI calls GetPunched, which
 * interrupts everything for a hit reaction whose damage a block reduces. At zero health the scene
 * reloads after five seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MortalKombat_Controller : MonoBehaviour
{
    public SpriteRenderer rend;
    public Texture2D texture;

    public GameObject line;

    public float health = 1f;

    public Slider healthSlide;

    Sprite[] sprites;

    bool inAction = false;
    bool isBlocking;

    IEnumerator idle;

    float distance;
    float stamina = 0;

    // Start is called before the first frame update
    void Start()
    {
        sprites = Resources.LoadAll<Sprite>(texture.name);
        idle = Idle();
        StartCoroutine(idle);
        healthSlide.value = health;
    }

    // Update is called once per frame
    void Update()
    {
        // While an action runs, movement, attacks and stamina recovery all pause.
        if (inAction) return;

        if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.B))
        {
            StartCoroutine(Punch());
        }
        if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.N))
        {
            StartCoroutine(Kick());
        }
        if (Input.GetKeyUp(KeyCode.LeftAlt) || Input.GetKeyUp(KeyCode.M))
        {
            StartCoroutine(Block());
        }

        transform.Translate(Vector3.right * Input.GetAxis("Horizontal") * Time.deltaTime * 4);

        distance = Mathf.Abs(transform.position.x - line.transform.position.x);

        // Stamina recovers 6 per second down to 0, and the lower it is the quicker the attack
        // frames.
        stamina -= Time.deltaTime*6;
        if (stamina < 0) stamina = 0;
    }

    public void GetPunched()
    {
        print("OUCH!");
        // Stopping Block here leaves isBlocking as it was, so a hit during the 0.4 s block is read
        // as blocked by Punched.
        StopAllCoroutines();
        StartCoroutine(Punched());
    }

    
    IEnumerator Punched()
    {
        inAction = true;
        // Every hit costs 0.04 and an unblocked one another 0.14, so 0.18 in all. Six unblocked
        // hits take full health below zero.
        health -= 0.04f;

        if (!isBlocking)
        {
            MK_SoundManager.PlaySound(3);
            rend.sprite = sprites[16];
            health -= 0.14f;
        }

        if (health < 0)
        {
            health = 0;
            healthSlide.value = 0;
            transform.localEulerAngles = new Vector3(0, 0, 90);
            transform.position -= Vector3.up;
            yield return new WaitForSeconds(5);
            print("Reload");
            // Reloads the current scene by build index, restarting the fight.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            StopAllCoroutines();
            yield break;
        }

        healthSlide.value = health;
        float t = 0;

        while (t < 0.2f)
        {
            t += Time.deltaTime;
            // Knockback runs at 2 units per second when blocked and 6 otherwise, for 0.2 s.
            int s = isBlocking ? 2 : 6;

            // The sign pushes away from the opponent, whichever side it is on.
            transform.Translate(Vector3.right * Mathf.Sign(transform.position.x-line.transform.position.x)* s * Time.deltaTime);
            yield return null;
        }

        yield return new WaitForSeconds(0.4f);
        StartCoroutine(idle);
        inAction = false;
    }
    IEnumerator Idle()
    {
        while (true)
        {
            // Facing is updated once per idle cycle of about 0.9 s.
            rend.flipX = transform.position.x - line.transform.position.x > 0;
            // Idle restarting is what clears a block that a hit interrupted.
            isBlocking = false;
            for (int i =0; i < 5; i++)
            {
                rend.sprite = sprites[i];
                yield return new WaitForSeconds(0.1f);
            }
            for (int i = 4; i > 0; i--)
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
        print("Punch");
        int frame = 10;
       
        MK_SoundManager.PlaySound(0);
        while (frame < 15)
        {
            rend.sprite = sprites[frame];
            frame++;
            // Each forward frame lasts 0.02 + stamina/100 s. For example, stamina 4 gives 0.06 s.
            yield return new WaitForSeconds(0.02f+stamina/100);
        }

        // Damage is checked once after the forward frames, with a reach of 3 and force 3.5. Kick
        // uses a reach of 4 and force 6.
        if (distance < 3) { line.GetComponent<MK_AI>().GetPunched(3.5f);
            MK_SoundManager.PlaySound(1); }

        frame--;
        while (frame > 10)
        {
            rend.sprite = sprites[frame];
            frame--;
            yield return new WaitForSeconds(0.1f);
        }
        // Added after the punch, so it slows the next attacks, not this one.
        stamina += 1.2f;

        StartCoroutine(idle);
        inAction = false;
    }

    IEnumerator Kick()
    {
        inAction = true;
        StopCoroutine(idle);
        print("Kick");
        int frame = 5;
        // Added before the frames, so the kick slows itself. From 0 stamina each frame takes 0.06
        // s.
        stamina += 4;

        MK_SoundManager.PlaySound(0);
        while (frame < 10)
        {
            rend.sprite = sprites[frame];
            frame++;
            yield return new WaitForSeconds(0.02f +stamina/100);
        }

        if (distance < 4) { line.GetComponent<MK_AI>().GetPunched(6);
            MK_SoundManager.PlaySound(2); }
        

        frame--;
        while (frame > 5)
        {
            rend.sprite = sprites[frame];
            frame--;
            yield return new WaitForSeconds(0.1f);
        }

        StartCoroutine(idle);
        inAction = false;
    }

    IEnumerator Block()
    {
        inAction = true;
        isBlocking = true;
        StopCoroutine(idle);
        print("Block");
        // Sprite 15 is held for 0.4 s, which is the only window in which isBlocking is set.
        rend.sprite = sprites[15];
        yield return new WaitForSeconds(0.4f);

        StartCoroutine(idle);
        inAction = false;
        isBlocking = false;
    }
}
