/*
 * Works like the KakasiHo panel, but it is bound to the scene's KakasiJo fighter and has no
 * opponent check. Chan hides only while paused or when the fighter's mau is at or below zero.
 * b1–b3 each show once t1–t3 reach max1–max3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DK4_4 : MonoBehaviour {

	public KakasiJo player;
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

	void Start () {
		// Only the owner's copy stays active. Inactive copies get no Update and forward no
		// presses.
		if(GetComponent<NetworkView>().isMine){
			gameObject.SetActive(true);
		}
		else{
			gameObject.SetActive(false);
		}
		player=FindObjectOfType<KakasiJo>();
	}

	// Update is called once per frame
	void Update () {
		// The lookup is retried every frame until a KakasiJo is found.
		if(player==null){
			player=FindObjectOfType<KakasiJo>();
		}
		if(Time.timeScale == 0 || player.mau<=0){
			Chan.SetActive (false);
		}
		else{
			Chan.SetActive (true);
		}
		if(player.t1>=player.max1){
			b1.SetActive(true);
		}
		else{
			b1.SetActive(false);
		}
		if(player.t2>=player.max2){
			b2.SetActive(true);
		}
		else{
			b2.SetActive(false);
		}
		if(player.t3>=player.max3){
			b3.SetActive(true);
		}
		else{
			b3.SetActive(false);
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
