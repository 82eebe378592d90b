/*
 * Gives the local player on-screen controls for the OnokiHo fighter in the scene, and each frame
 * decides which parts of them to show. Start turns the whole object off unless its NetworkView
 * belongs to this client. Update keeps looking for the player and for an "ene"-tagged object until
 * both are found. Chan shows only while time runs, that object exists and player.mau is above
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK27 : MonoBehaviour {
	public OnokiHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;
	GameObject En;
	void Start () {
		if (GetComponent<NetworkView>().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<OnokiHo> ();
	}

	// Update is called once per frame
	void Update () {
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		} 
		if (player == null) {
			player = FindObjectOfType<OnokiHo> ();
		} 

		if (Time.timeScale == 0 || En == null || player.mau <=0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}


		// Skill1 sets t1 back to 0, so b1 hides as soon as the skill is used and shows again once
		// OnokiHo counts t1 back up to max1.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		}else{
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		}else{
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		}else{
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
