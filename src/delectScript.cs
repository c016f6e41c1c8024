using UnityEngine;

/// <summary>
/// Places the first section once when the scene starts, so later ones have a trigger to chain from.
/// </summary>
public class delectScript : MonoBehaviour
{

   public GameObject m_game;

    // Start is called before the first frame update
    void Start()
    {
        // Unrotated, at x 1024.68 with the same z of 50 the spawners use.
        Instantiate(m_game, new Vector3(1024.68f, 0f, 50f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
