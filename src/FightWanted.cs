/*
 * Reads three stored selections, spawns the matching prefabs at the Sum point after a short delay,
 * then spawns a control prefab for the first selection two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightWanted : MonoBehaviour
{
    /// <summary>
    /// Each value is a 1-based index into its array. 0, which PlayerPrefs returns for a missing
    /// key, spawns nothing.
    /// </summary>
    public int k;
    public int n;
    public int p;
    public GameObject[] play;
    public GameObject[] playy;
    public GameObject[] Contr;
    public Transform Sum;

    // Start is called before the first frame update
    void Start()
    {
        k = PlayerPrefs.GetInt("pla1");
        n = PlayerPrefs.GetInt("pla11");
        p = PlayerPrefs.GetInt("pla111");
        
        StartCoroutine(Summon());
    }

    IEnumerator Summon()
    {
        yield return new WaitForSeconds(0.2f);
        if(k > 0)
        {
            // Takes x and y from Sum but keeps the prefab's own z. For example, k = 2 spawns
            // play[1].
            Instantiate(play[k-1], new Vector3(Sum.transform.position.x,Sum.transform.position.y,play[k - 1].transform.position.z),Quaternion.identity);
        }
        if(n > 0)
        {
            Instantiate(playy[n - 1], new Vector3(Sum.transform.position.x, Sum.transform.position.y, playy[n - 1].transform.position.z), Quaternion.identity);
        }
        if(p > 0)
        {
            Instantiate(playy[p -1], new Vector3(Sum.transform.position.x, Sum.transform.position.y, playy[p - 1].transform.position.z), Quaternion.identity);
        }
        yield return new WaitForSeconds(2);
        if(k > 0)
        {
            // Placed at the prefab's saved position, not at Sum.
            Instantiate(Contr[k-1], Contr[k - 1].transform.position, Quaternion.identity);
        }
    }
}
