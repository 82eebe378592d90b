/*
 * Keeps a control panel in step with a GaiiHo found in the scene. Start leaves the object active
 * only when its NetworkView isMine. Update shows or hides Chan and b1 to b3 each frame from the
 * player's fields. Each public method only relays to one GaiiHo method.
 */
using UnityEngine;

public class DK30 : MonoBehaviour
{

    public GaiiHo player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;

    /// <summary>
    /// First object found with the tag "ene". While none exists, Chan stays hidden.
    /// </summary>
    private GameObject En;

    // Use this for initialization
    void Start()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        
        player = FindObjectOfType<GaiiHo>();
    }

    // Update is called once per frame
    void Update()
    {
        // The tag search runs only while En is null, so it stops once a match is found and resumes
        // if that object is destroyed.
        if(En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        // Retried every frame until a GaiiHo exists, which covers one that appears after Start.
        if(player ==null)
        {
            player = FindObjectOfType<GaiiHo>();
        }
        
        if(Time.timeScale==0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each b object shows once its counter reaches its limit: with max1 = 5, b1 is hidden at
        // t1 = 4.9 and shown from t1 = 5.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }
        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
        {
            b3.SetActive(false);
        }
    }


    public void cLeft()
    {
        player.Left();
    }

    public void cRight()
    {
        player.Right();
    }

    public void cThoi()
    {
        player.Thooi();
    }

    public void dJumpp()
    {
        player.JuMp();
    }

    public void eAttackkkk()
    {
        player.ATTACKK();
      
    }

    public void fHoi()
    {
        player.HoiSkil();
       
    }
    public void gThoiHoi()
    {
        player.ThoiHoi();

    }

    public void hSkill1()
    {
        player.Skill1();
    }

    public void iSkill2()
    {
        player.Skill2();
    }
    public void kSkill3()
    {
        player.Skill3();
    }

    
}
