/*
 * Plays this object's AudioSource while the object tagged Player2 is inside its trigger and the
 * stored music setting is the exact string "True", and stops it when that object leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GPAudio1 : MonoBehaviour
{

    private AudioSource audioSource;
    private GameObject player;
  
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Found only once, so an object given the Player2 tag after Start is never matched.
        player = GameObject.FindGameObjectWithTag("Player2");
    }

    // Update is called once per frame
    public void Update()
    {
      
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(player) && PlayerPrefs.GetString("music")=="True")
        {
            audioSource.Play();

        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Restarts a clip that has ended while the player is still inside.
        if (other.gameObject.Equals(player) && PlayerPrefs.GetString("music") == "True" && !audioSource.isPlaying)
        {
            audioSource.Play();

        }
    }
    private void OnTriggerExit(Collider other)
    {

        if (other.gameObject.Equals(player) || other.gameObject.Equals(player))
        {
            audioSource.Stop();
        }
    }
}
