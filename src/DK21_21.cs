/*
 * Connects on-screen controls to the scene's TobiJo player and stays active only when its
 * NetworkView is local. Each frame it re-finds the player if lost and sets the visibility of Chan
 * and b1 to b3, and each public method forwards a button press to one player action.
 */
using UnityEngine;

public class DK21_21 : MonoBehaviour {
	public TobiJo player;
	public GameObject b1, b2, b3, Chan;

	float a, b, c;
	float aMax, bMax, cMax;

	void Start () {
		if (GetComponent<NetworkView>().isMine) {
			gameObject.SetActive (true);
		} else gameObject.SetActive (false);
		player = FindObjectOfType<TobiJo> ();
	}

	void Update () {
		if (player == null) {
			player = FindObjectOfType<TobiJo> ();
		}
		// Chan hides while paused or once player.mau is zero or below; no enemy lookup is involved
		// here.
		if(Time.timeScale == 0 || player.mau <= 0) {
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

	public void cLeft() {
		player.Left ();
	}
	public void cRight() {
		player.Right ();
	}
	public void cThoi() {
		player.Thooi ();
	}
	public void dJumpp() {
		player.JuMp ();
	}
	public void eAttackkkk() {
		player.ATTACKK ();
	}
	public void fHoi() {
		player.HoiSkil ();
	}
	public void gThoiHoi() {
		player.ThoiHoi ();
	}
	public void hSkill1() {
		player.Skill1 ();
	}
	public void iSkill2() {
		player.Skill2 ();
	}
	public void kSkill3() {
		player.Skill3 ();
	}
}
