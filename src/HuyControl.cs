using UnityEngine;

/// <summary>
/// Removes this object as soon as either side's health reaches zero.
/// </summary>
public class HuyControl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if(HealthPla.Mau <= 0 || HealthEne.Mau <= 0)
        {
           Destroy(gameObject);
        }
    }
}
