/*
 * Same control bridge as the TsunadHo one but bound to TsunadJo. Start keeps the object only on
 * the owning client, Update re-finds the player when lost and toggles Chan and b1 to b3, and the
 * public methods forward single calls to the player.
 */
using UnityEngine;

public class DK19_19 : MonoBehaviour {
	public TsunadJo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;
	
	// Use this for initialization
	void Start () {
		if (GetComponent<NetworkView>().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<TsunadJo> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (player == null) {
			player = FindObjectOfType<TsunadJo> ();
		}
		// Unlike the TsunadHo version, no enemy lookup gates Chan; only a running time scale and
		// positive mau matter.
		if (Time.timeScale == 0 || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}

		
		// A b object is shown while its timer has reached its max and hidden whenever the timer is
		// below it.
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
		player.Left();
	}
	
	public void cRight()
	{
		player.Right();
	}
	
	public void cThoi()
	{
		player.Thooi ();
	}
	
	public void dJumpp ()
	{
		player.JuMp();
	}
	
	public void eAttackkkk ()
	{
		player.ATTACKK();
	}
	
	public void fHoi ()
	{
		player.HoiSkil ();
	}
	
	public void gThoiHoi ()
	{
		player.ThoiHoi ();
	}
	
	public void hSkill1 ()
	{
		player.Skill1();
	}
	
	public void iSkill2 ()
	{
		player.Skill2();
	}
	
	public void kSkill3 ()
	{
		player.Skill3 ();
	}
}
