/*
 * On each entry of the object tagged Player, places one of three prefabs at random at a fixed
 * spot; only slot 1 keeps its own rotation, and slots 0 and 2 are flipped 180 degrees about x.
 */
using UnityEngine;

public class GP2 : MonoBehaviour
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
            // Values 1 to 3, one for each prefab slot.
            int randomNumber = Random.Range(1, 4);
            Debug.Log(randomNumber);

            if (randomNumber == 1)
            {
                Instantiate(ScenePrefab[0], new Vector3(1021.5f, 0f, 50f), Quaternion.Euler(180f, 0f, 0f));

            }else if (randomNumber == 2)
            {
                Instantiate(ScenePrefab[1], new Vector3(1021.5f, 0f, 50f), Quaternion.Euler(0f, 0f, 0f));
            }

            else
            {
                Instantiate(ScenePrefab[2], new Vector3(1021.5f, 0f, 50f), Quaternion.Euler(180f, 0f, 0f));
            }


        }
    }

}
