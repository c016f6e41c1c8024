/*
 * Starts this object's AudioSource when the Player-tagged object enters its trigger and the music
 * setting stored by Menu_Change reads "True", and stops it on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPAudio : MonoBehaviour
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
        // Menu_Change stores bool.ToString(), so only "True" matches; a missing key gives an empty
        // string and nothing plays.
        if(PlayerPrefs.GetString("music") == "True"){

            audioSource.Play();
        }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.Equals(player)||other.gameObject.Equals(player))
        {
           audioSource.Stop();
        }
    }
}
