using UnityEngine;

public class playsound : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Without an AudioSource here, audio is null and this throws.
        if (!transform.audio.isPlaying) transform.audio.Play();

    }
}
