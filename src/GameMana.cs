using UnityEngine;

/// <summary>
/// k counts up to two seconds: dem shows between 1 and 2 s, then stat becomes true and counting
/// stops.
/// </summary>
public class GameMana : MonoBehaviour
{
    public static float k;
    public static bool stat;

    public GameObject dem;

    // Start is called before the first frame update
    void Start()
    {
        stat = false;
        k = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!stat)
        {
            k += Time.deltaTime;
        }
        if (k > 1 && k < 2)
        {
            dem.SetActive(true);
        }
        if(k> 2)
        {
            dem.SetActive(false);
            stat = true;
            k = 0;
        }
    }
}
