/*
 * Keeps one health value shared by every instance through the static Mau, sizes the object's width
 * to Mau / mauMax each frame, and lets other code drain it over time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HealthPla : MonoBehaviour
{
    public float mauMax;
    public float ma;
    static public float Mau;

    public int a;

    public int b;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "Fightingg" || SceneManager.GetActiveScene().name == "Xem")
        {
            mauMax = 100;

            StartCoroutine(Mauu());
        }
        Mau = mauMax;
    }

    IEnumerator Mauu()
    {
        yield return new WaitForSeconds(1);
        a = GameObject.FindGameObjectsWithTag("pla").Length;
        b = GameObject.FindGameObjectsWithTag("ene").Length;
        yield return new WaitForSeconds(1);
        // Two seconds after Start, the tagged counts set the maximum: 2 gives 100, 3 or 4 give
        // 200, 5 or more give 300, fewer than 2 keep 100.
        if ((a + b) == 2)
        {
            mauMax = 100;
        }
        if ((a + b) >= 3 && (a + b) < 5)
        {
            mauMax = 200;
        }
        if ((a + b) >= 5)
        {
            mauMax = 300;
        }
        // Refills health to the new maximum, so four tagged objects start at 200 of 200.
        Mau = mauMax;
    }
    // Update is called once per frame
    void Update()
    {
        a = GameObject.FindGameObjectsWithTag("pla").Length;
        b = GameObject.FindGameObjectsWithTag("ene").Length;
        ma = Mau;
        // Negative health is shown as zero width rather than a flipped bar.
        if (Mau >= 0)
        {
            transform.localScale = new Vector3(Mau / mauMax, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(0, 1, 1);
        }
    }
    public static void TruMau()
    {
        // Scaling by deltaTime makes a once-per-frame call drain 2 health per second.
        HealthPla.Mau -= 2 * Time.deltaTime;
    }
    public static void TruNhiuMau()
    {
        HealthPla.Mau -= 3 * Time.deltaTime;
    }
}
