/*
 * Plays this object's AudioSource while the Player-tagged object stays in its trigger, gated on
 * the sound setting rather than music, and stops it on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lesser : MonoBehaviour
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
        // Looked up every frame, so player is null until the first Update runs, and a trigger
        // event before that matches nothing.
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(player))
        {
        if(PlayerPrefs.GetString("sound") == "True"){
             
            audioSource.Play();
            Debug.Log("Jordan");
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
