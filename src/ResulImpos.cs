/*
 * Each frame stores the saved stage number plus one in NN and, while either fighter's health is
 * zero or below, starts KetThuc. A second later KetThuc shows win or lose, and two seconds after
 * that it shows thoat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResulImpos : MonoBehaviour
{
    public GameObject win;
  
    public GameObject lose;
   
    public GameObject thoat;
    public int NN;

    // Update is called once per frame
    void Update()
    {
        NN = PlayerPrefs.GetInt("sprit")+1;   
       

        if (HealthEne.Mau <= 0 || HealthPla.Mau <= 0)
        {
            StartCoroutine(KetThuc());
        }

    }


    IEnumerator KetThuc()
    {

        yield return new WaitForSeconds(1);


        if (HealthEne.Mau <= 0 && HealthPla.Mau > 0)
        {
          

            win.SetActive(true);
            // With stage 3 saved in "sprit", NN is 4, so Len and "tiep" only ever rise to that
            // value and never drop.
            if (TienLennn.Len < NN)
            {
                TienLennn.Len = NN;
                PlayerPrefs.SetInt("tiep", TienLennn.Len);
            }

           


        }
        if (HealthEne.Mau > 0 && HealthPla.Mau <= 0)
        {
            lose.SetActive(true);
        }

        yield return new WaitForSeconds(2);
        thoat.SetActive(true);
    }


  

   
}
