/*
 * Turns UI input into actions on the Itachii found at Start: each public method forwards one
 * action to it. Every frame, Update shows b1, b2 or b3 only while the matching timer t1–t3 has
 * reached max1–max3, and it hides Chan while time is stopped.
 */
using UnityEngine;

public class Control7 : MonoBehaviour {
    public Itachii player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    float a, b, c;
    float aMax, bMax, cMax;
    // Use this for initialization
    void Start() {
        player = FindObjectOfType<Itachii>();
    }

    // Update is called once per frame
    void Update() {
        // A timeScale of exactly 0 means frozen time, so Chan stays visible whenever time runs at
        // all, slow motion included.
        if (Time.timeScale == 0) {
            Chan.SetActive(false);
        } else {
            Chan.SetActive(true);
        }
        if (player.t1 >= player.max1) {
            b1.SetActive(true);
        } else {
            b1.SetActive(false);
        }

        if (player.t2 >= player.max2) {
            b2.SetActive(true);
        } else {
            b2.SetActive(false);
        }

        if (player.t3 >= player.max3) {
            b3.SetActive(true);
        } else {
            b3.SetActive(false);
        }
    }
    public void cLeft() {
        player.Left();
    }
    public void cRight() {
        player.Right();
    }
    public void cThoi() {
        player.Thooi();
    }
    public void dJumpp() {
        player.JuMp();
    }
    public void eAttackkkk() {
        player.ATTACKK();
    }
    public void fHoi() {
        player.HoiSkil();
    }
    public void gThoiHoi() {
        player.ThoiHoi();
    }
    public void hSkill1() {
        player.Skill1();
    }
    public void iSkill2() {
        player.Skill2();
    }
    public void kSkill3() {
        player.Skill3();
    }
}
