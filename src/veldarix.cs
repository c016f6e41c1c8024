using UnityEngine;

/// <summary>
/// Pushes its Rigidbody up while the mouse button is held.
/// </summary>
public class veldarix : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // The force scales with the time since the scene loaded, so holding later in the scene
            // pushes harder: at 10 s it is 60 units up.
            GetComponent<Rigidbody>().AddForce(new Vector3(0f, 3f, 0f) * Time.timeSinceLevelLoad * 2f);
        }
    }
}
