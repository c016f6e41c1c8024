using UnityEngine;

/// <summary>
/// Empty component; SceneGameManager only holds a field of this type.
/// </summary>
public class HomeOpen : MonoBehaviour
{
}
