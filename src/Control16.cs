/*
 * Forwards button presses to the scene's Hidann and drives on-screen indicators. Each frame Chan
 * is shown unless time is frozen. Each of b1, b2 and b3 is shown only while Hidann's matching
 * timer t1, t2 or t3 has reached max1, max2 or max3.
 */
using UnityEngine;

public class Control16 : MonoBehaviour {
	public Hidann player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	float timer1;
	float timer2;
	float timer3;
	float aMax;
	float bMax;
	float cMax;
	void Start () {
		player = FindObjectOfType<Hidann> ();
	}
	void Update () {
		// Only a time scale of exactly zero hides Chan, so slowed but running time still shows it.
		if (Time.timeScale == 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
		}
	}
	public void cLeft(){
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}
	public void dJumpp(){
		player.JuMp ();
	}
	public void eAttackkkk(){
		player.ATTACKK ();
	}
	public void fHoi(){
		player.HoiSkil ();
	}
	public void gThoiHoi(){
		player.ThoiHoi ();
	}
	public void hSkill1(){
		player.Skill1 ();
	}
	public void iSkill2(){
		player.Skill2 ();
	}
	public void kSkill3(){
		player.Skill3 ();
	}
}
