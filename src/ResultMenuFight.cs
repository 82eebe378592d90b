/*
 * Each frame copies the saved "Ho" and "Jo" values into h and j and, while either health is zero
 * or below, starts KetThuc. A second later KetThuc shows win together with thu, or lose, and after
 * another second it shows thoat and lai.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultMenuFight : MonoBehaviour
{
    public GameObject win;
   
   public GameObject lose;

    public GameObject thoat;
    public GameObject lai, thu;
    public int h,j;
    public string ten;

    // Update is called once per frame
    void Update()
    {

        
        h = PlayerPrefs.GetInt("Ho");
        j = PlayerPrefs.GetInt("Jo");
         if (HealthEne.Mau <= 0 || HealthPla.Mau <= 0)
        {
            StartCoroutine(KetThuc());
        }
    }


   

    IEnumerator KetThuc()
    {

        yield return new WaitForSeconds(1);
        // When both healths are zero or below, neither branch runs, yet thoat and lai still
        // appear.
        if (HealthEne.Mau <= 0 && HealthPla.Mau > 0)
        {
            win.SetActive(true);

            thu.SetActive(true);


        }
        if (HealthEne.Mau > 0 && HealthPla.Mau <= 0)
        {
            lose.SetActive(true);
        }

        yield return new WaitForSeconds(1);
        thoat.SetActive(true);
        lai.SetActive(true);
      
    }

    public void Laii()
    {
        SceneManager.LoadScene(ten);
    }

   


}
