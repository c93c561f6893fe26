/*
 * Gives static access to one AudioSource and clip bank copied in Start. PlaySound plays a clip by
 * index as a one-shot, so it needs Start to have run and an id inside the Inspector bank.
 */
using UnityEngine;

public class MK_SoundManager : MonoBehaviour
{
    public static AudioClip[] sBank;
    public AudioClip[] bank = new AudioClip[1];

    public AudioSource source;
    public static AudioSource sSource;


    // Start is called before the first frame update
    void Start()
    {
        sBank = bank;
        sSource = source;
    }

    public static void PlaySound(int soundID)
    {
        sSource.PlayOneShot(sBank[soundID]);
    }
}
