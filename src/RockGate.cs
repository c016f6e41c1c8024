using UnityEngine;
using UnityEngine.UI;

public class RockGate : MonoBehaviour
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
           
            // Play restarts the clip on each re-entry; with no exit handler, it is never stopped
            // here.
            audioSource.Play();
        }
        }
    }


}
