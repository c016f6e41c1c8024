/*
 * Plays this object's AudioSource when the Player-tagged object enters its trigger, if the sound
 * setting reads "True", and stops it when that object leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class RockRotation : MonoBehaviour
{
    private AudioSource audioSource;
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(player))
        {
        if(PlayerPrefs.GetString("sound") == "True"){

            audioSource.Play();
        }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Stops regardless of the sound setting; stopping a source that is not playing has no
        // effect.
        if (other.gameObject.Equals(player))
        {
           audioSource.Stop();
        }
    }
}
