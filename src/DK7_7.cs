/*
 * Same touch panel as DK7 but driving an ItachJo. It is active only where its NetworkView isMine,
 * forwards button presses to the player, and shows b1 to b3 once t1 to t3 reach max1 to max3.
 */
using UnityEngine;

public class DK7_7 : MonoBehaviour {
	public ItachJo player;
	public GameObject b1,b2,b3;
	public GameObject Chan;
	void Start () {
		if (GetComponent<NetworkView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType <ItachJo> ();
	}
	float a,b,c,aMax,bMax,cMax;
	void Update () {
		if (player == null) {
			player = FindObjectOfType <ItachJo> ();
		}
		// There is no ene check here: Chan hides only while paused or while player.mau is 0 or
		// less.
		if (Time.timeScale == 0 ||  player.mau <= 0) {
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
