using UnityEngine;

/// <summary>
/// One menu screen; IsOpen shows or hides the Canvas on its object.
/// </summary>
public class Menu : MonoBehaviour
{
    public bool IsOpen
    {
        get { return GetComponent<Canvas>().enabled; }
        set { GetComponent<Canvas>().enabled = value; }
    }
}
