/*
 * Shows one health value as a bar by scaling this object's x by Mau divided by mauMax. In the
 * "Fightingg" and "Xem" scenes, the maximum is set from the number of "pla" and "ene" objects two
 * seconds after start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HealthEne : MonoBehaviour
{
    public float mauMax;
    public float ma;
    /// <summary>
    /// Static, so every HealthEne and every caller of TruMau and TruNhiuMau share one value.
    /// </summary>
    public static float Mau;
    public int a;
    public int b;
    IEnumerator Mauu()
    {
        yield return new WaitForSeconds(1f);
        a = GameObject.FindGameObjectsWithTag("pla").Length;
        b = GameObject.FindGameObjectsWithTag("ene").Length;
        yield return new WaitForSeconds(1f);
        // A total of 2 gives 100, 3 or 4 gives 200, and 5 or more gives 300. A total of 0 or 1
        // keeps 100.
        if (a + b == 2)
        {
            mauMax = 100f;
        }
        if (a + b >= 3 && a + b < 5)
        {
            mauMax = 200f;
        }
        if (a + b >= 5)
        {
            mauMax = 300f;
        }
        Mau = mauMax;
    }
    // Use this for initialization
    void Start()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Fightingg"||UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Xem")
        {
            mauMax = 100f;
            StartCoroutine(Mauu());
        }
        Mau = mauMax;
    }

    // Update is called once per frame
    void Update()
    {
        a = GameObject.FindGameObjectsWithTag("pla").Length;
        b = GameObject.FindGameObjectsWithTag("ene").Length;
        ma = Mau;
        // A negative Mau is shown as an empty bar; for example, 50 out of 200 gives an x scale of
        // 0.25.
        if (Mau >= 0f)
        {
            transform.localScale = new Vector3(Mau / mauMax, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(0, 1, 1);
        }
    }
    /// <summary>
    /// Called once per frame, this drains 2 health per second; TruNhiuMau drains 3.
    /// </summary>
    public static void TruMau()
    {
        Mau -= 2f * Time.deltaTime;
    }
    public static void TruNhiuMau()
    {
        Mau -= 3f * Time.deltaTime;
    }
}
