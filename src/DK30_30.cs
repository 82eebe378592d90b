/*
 * Works like the GaiiHo panel but is bound to a GaiiJo. Start keeps the object active only when
 * its NetworkView isMine. Update shows Chan unless time is stopped or mau is at or below zero, and
 * shows b1 to b3 once t1 to t3 reach max1 to max3. Unlike the GaiiHo panel, Chan does not wait for
 * an "ene" object. Each public method only relays to one GaiiJo method.
 */
using UnityEngine;

public class DK30_30 : MonoBehaviour
{

    public GaiiJo player;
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


    // Use this for initialization
    void Start()
    {
        // A copy that is not owned locally deactivates itself, so its Update never runs.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<GaiiJo>();
    }

    // Update is called once per frame
    void Update()
    {
        // Retried every frame until a GaiiJo exists, which covers one spawned after Start.
        if(player ==null)
        {
            player = FindObjectOfType<GaiiJo>();
        }
        
        // A timeScale of 0 stops game time, so Chan hides while paused, and also once mau drops to
        // zero or below.
        if(Time.timeScale==0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // With max1 = 5, b1 is hidden at t1 = 4.9 and shown from t1 = 5.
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
