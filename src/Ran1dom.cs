using UnityEngine;

/// <summary>
/// While Ran is true, the pick screen leaves its slot portraits as they are.
/// </summary>
public class Ran1dom : MonoBehaviour
{
    public static bool Ran;
}
