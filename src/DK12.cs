/*
 * Shows or hides on-screen controls for the `KonanHo` player, and forwards button presses to it.
 * `Start` keeps the object active only on the `NetworkView` owner's side. `Update` looks up the
 * player and an "ene"-tagged object whenever they are missing. It then toggles `Chan` and the
 * three skill buttons from the player's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK12 : MonoBehaviour {

	public KonanHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	private GameObject En;

	private float a, b, c;
	private float aMax, bMax, cMax;
	void Start () {
		// Instances whose `NetworkView` belongs to another participant deactivate themselves, so
		// only the owner's copy runs `Update` and takes input.
		if(GetComponent<NetworkView>().isMine){
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<KonanHo>();
	}
	
	// Update is called once per frame
	void Update () {
		if(En == null){
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if(player == null){
			player = FindObjectOfType<KonanHo>();
		}
		// `Chan` is hidden while the game is paused (timeScale 0), while no "ene" object exists,
		// or once the player's `mau` has dropped to zero or below.
		if(Time.timeScale == 0 || En == null || player.mau <= 0)
		{
			Chan.SetActive(false);
		}else{
			Chan.SetActive(true);
		}
		// Each skill button appears only once its timer has reached its maximum, so b1 shows as
		// soon as `t1` is at least `max1`.
		if(player.t1 >= player.max1)
		{
			b1.SetActive(true);
		}else{
			b1.SetActive(false);
		}
		if(player.t2 >= player.max2)
		{
			b2.SetActive(true);
		}
		else{
			b2.SetActive(false);
		}
		if(player.t3 >= player.max3)
		{
			b3.SetActive(true);
		}else{
			b3.SetActive(false);
		}
	}
	/// <summary>
	/// Each handler below is a direct one-line pass-through to the matching method on `player`,
	/// meant to be wired to UI button events.
	/// </summary>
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
		player.Thooi();
	}
	public void dJumpp()
	{
		player.JuMp();
	}
	public void eAttackkkk()
	{
		player.ATTACKK();
	}
	public void fHoi()
	{
		player.HoiSkil();
	}
	public void gThoiHoi(){
		player.ThoiHoi();
	}
	public void hSkill1()
	{
		player.Skill1();
	}
	public void iSkill2()
	{
		player.Skill2();
	}
	public void kSkill3()
	{
		player.Skill3();
	}
}
