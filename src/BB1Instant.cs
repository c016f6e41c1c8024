/*
 * Spawns a random one of three prefabs at a fixed spot, turned -90 degrees about y, each time the
 * object tagged Player enters this trigger.
 */
using UnityEngine;

public class BB1Instant : MonoBehaviour
{
    public GameObject[] ScenePrefab;
    GameObject Player;




    private void Update()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(Player))
        {
            // Yields 1, 2 or 3, since the int overload excludes 4, so ScenePrefab needs at least
            // three entries.
            int randomNumber = Random.Range(1, 4);
            Debug.Log(randomNumber);
            if (randomNumber == 1)
            {
                Instantiate(ScenePrefab[0], new Vector3(1023.46f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));

            }
            else if (randomNumber == 2)
            {
                Instantiate(ScenePrefab[1], new Vector3(1023.46f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));
            }

            else
            {
                Instantiate(ScenePrefab[2], new Vector3(1023.46f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));
            }


        }
    }
}
