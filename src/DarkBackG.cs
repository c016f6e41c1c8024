/*
 * Plays this object's AudioSource while the Player-tagged object is inside its trigger, if the
 * stored music setting is on, and stops it when that object leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class DarkBackG : MonoBehaviour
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
        // Reference comparison against the tagged object found each frame, so other colliders
        // entering the trigger are ignored.
        if (other.gameObject.Equals(player))
        {
        if(PlayerPrefs.GetString("music") == "True"){

            audioSource.Play();
        }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.Equals(player))
        {
           audioSource.Stop();
        }
    }
}
