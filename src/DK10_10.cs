/*
 * Drives the same control panel, bound to a KakuzJo player instead. Only the NetworkView owner
 * keeps it active. Update shows or hides the panel and three indicators, and each public handler
 * calls one player action.
 */
using UnityEngine;

public class DK10_10 : MonoBehaviour
{
	public KakuzJo player;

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
	// Use this for initialization
	void Start ()
	{
		if (GetComponent<NetworkView> ().isMine == true)
			gameObject.SetActive (true);
		else
			gameObject.SetActive (false);
		
		player = FindObjectOfType<KakuzJo> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (player == null) {
			player=FindObjectOfType<KakuzJo> ();
		}
		// Unlike the KakuzHo panel there is no enemy check: Chan hides only while paused or once
		// player.mau is 0 or less.
		if (Time.timeScale == 0  || player.mau <= 0) {
			Chan.SetActive (false);
		} else
			Chan.SetActive (true);
		
		// An indicator shows when its timer tN has reached maxN and hides once the timer drops
		// below that again.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else
			b1.SetActive (false);
		
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else
			b2.SetActive (false);
		
		
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else
			b3.SetActive (false);
		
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
		player.Thooi ();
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
		player.HoiSkil ();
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
