/*
 * Relays on-screen button presses to the scene's KakasiHo fighter and refreshes the panel every
 * frame. The control group Chan is hidden while the game is paused, before an opponent tagged
 * "ene" exists, or once the fighter's health is gone. Each special-move button b1–b3 shows only
 * when its cooldown timer has reached its maximum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DK4 : MonoBehaviour {

	public KakasiHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	GameObject En;
	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;

	void Start () {
		// Only the owning peer keeps this panel active. A deactivated object gets no Update calls,
		// so remote copies never refresh or drive the fighter.
		if(GetComponent<NetworkView>().isMine){
			gameObject.SetActive(true);
		}
		else{
			gameObject.SetActive(false);
		}
		player=FindObjectOfType<KakasiHo>();
	}

	// Update is called once per frame
	void Update () {
		// The opponent lookup is retried every frame until an object tagged "ene" appears.
		if(En == null){
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if(player==null){
			player=FindObjectOfType<KakasiHo>();
		}
		if(Time.timeScale == 0 || En == null || player.mau<=0){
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
