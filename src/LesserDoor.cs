using UnityEngine;
using UnityEngine.UI;

public class LesserDoor : MonoBehaviour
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

           // There is no exit handler, so once started the clip keeps playing after the player
           // leaves.
           audioSource.Play();
        }
        }
    }
}
