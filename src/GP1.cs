/*
 * Spawns one of three prefabs at random at a fixed spot each time the object tagged Player enters
 * this trigger; slot 0 is placed unrotated, while slots 1 and 2 are flipped 180 degrees about x.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GP1 : MonoBehaviour
{

    public GameObject[] ScenePrefab;
    GameObject Player;
    int i = 0;
    

    private void Update()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(Player))
        {
            // Gives 1, 2 or 3 with equal odds, since the upper bound is exclusive.
            int randomNumber = Random.Range(1, 4);
           Debug.Log(randomNumber);

            if (randomNumber == 1)
            {
                Instantiate(ScenePrefab[0], new Vector3(1018.05f,0f,50f), Quaternion.Euler(0f, 0f, 0f));

            }else if (randomNumber == 2)
            {
                Instantiate(ScenePrefab[1], new Vector3(1018.05f, 0f, 50f), Quaternion.Euler(180f, 0f, 0f));
            }

            else
            {
                Instantiate(ScenePrefab[2], new Vector3(1018.05f, 0f, 50f), Quaternion.Euler(180f, 0f, 0f));
            }
           

        }
    }

}
