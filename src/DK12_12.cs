/*
 * Binds on-screen buttons to a KonanJo fighter and keeps the control UI in step with it. Start
 * leaves the panel active only on the NetworkView owner and finds the fighter. Update re-finds the
 * fighter if it is lost, hides Chan while paused or at zero health, and shows each skill button
 * only once its timer reaches its maximum. The handlers forward presses straight to the fighter.
 */
using UnityEngine;

public class DK12_12 : MonoBehaviour {

	public KonanJo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	// Use this for initialization
	void Start () {
		if(GetComponent<NetworkView> ().isMine == true){
			this.gameObject.SetActive(true);
		}else{
			this.gameObject.SetActive(false);
		}

		player = FindObjectOfType<KonanJo> ();
	}
	
	// Update is called once per frame
	void Update () {


		if (player == null) {

			player = FindObjectOfType<KonanJo> ();

		}
	
		if (Time.timeScale == 0 || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}

		// Hiding a skill button is what stops its handler from being pressed before that timer is
		// full.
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
