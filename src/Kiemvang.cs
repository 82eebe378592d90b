using UnityEngine;

/// <summary>
/// Gold earned: each Enemmy adds its gol here when it dies.
/// </summary>
public class Kiemvang : MonoBehaviour
{
    public static int va;
}
