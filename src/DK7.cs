/*
 * Touch panel for an ItachHo fighter, kept active only where its NetworkView isMine; button
 * methods forward presses to the player. Each frame it shows b1 to b3 once player's t1 to t3 reach
 * max1 to max3, and toggles Chan.
 */
using UnityEngine;

public class DK7 : MonoBehaviour {
	public ItachHo player;
	public GameObject b1,b2,b3;
	public GameObject Chan;
	GameObject En;
	void Start () {
		if (GetComponent<NetworkView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType <ItachHo> ();
	}
	float a,b,c,aMax,bMax,cMax;
	void Update () {
		// En and player are searched for again on each frame while they are null.
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null) {
			player = FindObjectOfType <ItachHo> ();
		}
		// Chan hides while time is paused, while no ene-tagged object exists, or while player.mau
		// is 0 or less.
		if (Time.timeScale == 0 || En == null || player.mau <= 0) {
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
