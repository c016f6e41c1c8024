/*
 * Each time the object tagged Player enters this trigger, spawns one of three prefabs at random at
 * a fixed spot, turned -90 degrees about y.
 */
using UnityEngine;

public class BB3Instant : MonoBehaviour
{
    public GameObject[] ScenePrefab;
    GameObject Player;
   



    private void Update()
    {
        // Re-read every frame, because the tag may be assigned, or its holder destroyed, while
        // this object exists.
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(Player))
        {
            int randomNumber = Random.Range(1, 4);
            Debug.Log(randomNumber);

            if (randomNumber == 1)
            {
                Instantiate(ScenePrefab[0], new Vector3(2044.27f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));

            }else if (randomNumber == 2)
            {
                Instantiate(ScenePrefab[1], new Vector3(2044.27f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));
            }

            else
            {
                Instantiate(ScenePrefab[2], new Vector3(2044.27f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));
            }


        }
    }

}
