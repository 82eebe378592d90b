/*
 * Drives a control overlay that stays active only on the instance whose NetworkView reports
 * isMine. Each frame it re-finds the NejiiHo player and an object tagged "ene" if either is
 * missing, then shows or hides Chan and b1–b3 from the player's state. The public methods forward
 * each input to the matching player method, so player must be found before any of them is called.
 */
using UnityEngine;

public class DK31 : MonoBehaviour {

	public NejiiHo player;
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
	// Use this for initialization
	void Start () {
		if (GetComponent<NetworkView>().isMine == true) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		} 
		// player may still be null here; Update retries FindObjectOfType every frame until one is
		// found.
		player = FindObjectOfType<NejiiHo> ();
	}
	// Update is called once per frame
	void Update () {
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null) {
			player = FindObjectOfType<NejiiHo> ();
		}
		// Chan is hidden while the game is paused (timeScale 0), while no "ene" object exists, or
		// once player.mau is zero or below.
		if (Time.timeScale == 0 || En == null) {
			Chan.SetActive (false);
		} else if (player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// Each b object appears once its timer reaches its limit, e.g. t1 = 4.2 with max1 = 4
		// shows b1, and hides again when the timer is reset below max1.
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
	public void cLeft()
	{
		player.Left ();
	}
	public void cRight()
	{
		player.Right ();
	}
public void cThoi()
	{
		player.Thooi();
	}
	public void dJumpp()
	{
		player.JuMp ();
	}
	public void eAttackkkk()
	{
		player.ATTACKK ();
	}
	public void fHoi()
	{
		player.HoiSkil();
	}
	public void gThoiHoi()
	{
		player.ThoiHoi ();
	}
	public void hSkill1()
	{
		player.Skill1 (); 
	}
	public void iSkill2()
	{
		player.Skill2 ();
	}
	public void kSkill3()
	{
		player.Skill3 (); 
	}
}
