/*
 * Spawns a random one of three prefabs at a fixed spot, turned -90 degrees about y, when the
 * object tagged Player leaves this trigger rather than when it enters.
 */
using UnityEngine;

public class BB2Instant : MonoBehaviour
{
    public GameObject[] ScenePrefab;

    GameObject Player;
  
    private  void Update()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.Equals(Player))
        {
            // Yields 1, 2 or 3 because 4 is excluded, so ScenePrefab needs at least three entries.
            int randomNumber = Random.Range(1, 4);
            Debug.Log(randomNumber);
            if (randomNumber == 1)
            {
                Instantiate(ScenePrefab[0], new Vector3(1168f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));

            }
            else if (randomNumber == 2)
            {
                Instantiate(ScenePrefab[1], new Vector3(1168f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));
            }

            else
            {
                Instantiate(ScenePrefab[2], new Vector3(1168f, 0f, 50f), Quaternion.Euler(0f, -90f, 0f));
            }


        }
    }

}
