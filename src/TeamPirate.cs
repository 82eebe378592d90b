/*
 * Runs a three-slot picker. The unlock values in k are loaded from the PlayerPrefs keys "pirate0",
 * "pirate1" and so on. Each Pirat image shows its sprite from spi when its entry is unlocked, or
 * the placeholder ui when it is not. Each conN method places entry N into the next free slot,
 * stored as a 1-based number where 0 means empty, written to "pla1", "pla11" or "pla111" and
 * mirrored in N11 and N111. Start and Reload clear all picks and the chose flags, and Update
 * redraws every image each frame from that state.
 */
using UnityEngine;

public class TeamPirate : MonoBehaviour{
	/// <summary>
	/// Unlock value for each entry, loaded from PlayerPrefs in Start; any nonzero value counts as
	/// unlocked, both for drawing and for picking. Its length sets how many Pirat images Update
	/// touches, so Pirat and spi need at least as many entries.
	/// </summary>
	public int[] k;
	/// <summary>
	/// Flag set when an entry is placed in the first or second slot, so the same entry cannot fill
	/// both; indexed by N-1 in conN.
	/// </summary>
	public bool[] chose;
	public GameObject[] Pirat;
	public GameObject anh1;
	public GameObject anh2;
	public GameObject anh3;
	/// <summary>
	/// Written to "pla1" for the first slot, but every conN call overwrites it with that method's
	/// number even when nothing is placed, so Update reads the first slot from PlayerPrefs instead
	/// of from this field.
	/// </summary>
	public int N1;
	/// <summary>
	/// 1-based pick for the second slot, 0 when empty; Update reads this field directly, so a value
	/// of 3 draws spi[2] in anh2.
	/// </summary>
	public int N11;
	/// <summary>
	/// 1-based pick for the third slot, 0 when empty; unlike the other two slots it is not guarded
	/// by chose or a counter, so each qualifying conN call replaces it.
	/// </summary>
	public int N111;
	/// <summary>
	/// slot1 and slot2 go from 0 to 1 when their slot is filled, and they decide which branch of
	/// conN can run.
	/// </summary>
	public int slot1;
	public int slot2;
	public int slot3;
	/// <summary>
	/// Placeholder sprite for locked entries and empty slots.
	/// </summary>
	public Sprite ui;
	/// <summary>
	/// spi[i] belongs to entry i+1, so this array must be at least as long as k and as the highest
	/// number stored in any slot.
	/// </summary>
	public Sprite[] spi;

	// Use this for initialization
	void Start () {
		// Clearing the counters together with the stored picks means no pick from an earlier
		// session survives a scene load.
		slot1 = 0; 
		slot2 = 0; 
		slot3 = 0;

		N1 = 0;
		PlayerPrefs.SetInt ("pla1", N1);
		N11 = 0;
		PlayerPrefs.SetInt ("pla11", N11);
		N111 = 0;
		PlayerPrefs.SetInt ("pla111", N111);

		// Entries picked before this point would otherwise stay blocked even though the slots are
		// now empty.
		for (int i = 0; i < chose.Length; i++) {
			chose [i] = false;
		}

		// A missing "pirate"+i key is written as 0 first, so every key exists afterwards and a
		// fresh install starts with every entry locked.
		for (int i = 0; i < k.Length; i++) {
			if (!PlayerPrefs.HasKey ("pirate" + i)) {
				PlayerPrefs.SetInt ("pirate" + i, 0);
			}
			k [i] = PlayerPrefs.GetInt ("pirate" + i);
		}
	}

	// Update is called once per frame
	void Update () {
		// The first slot comes from the stored key because N1 holds the last method number called
		// rather than the placed entry; GetInt returns 0 for a missing key, which draws the
		// placeholder.
		int N10 = PlayerPrefs.GetInt ("pla1");

		// Each Pirat[i] follows k[i]: with k = {1, 0}, Pirat[0] shows spi[0] and Pirat[1] shows
		// ui.
		for (int i = 0; i < k.Length; i++) {
			if (k [i] != 0) {
				Pirat[i].GetComponent<UnityEngine.UI.Image>().sprite = spi [i];
			} else {
				Pirat[i].GetComponent<UnityEngine.UI.Image>().sprite = ui;
			}
		}

		// Slot numbers are 1-based, so a stored 5 draws spi[4], while 0 shows the placeholder.
		if (N10 != 0) {
			anh1.GetComponent<UnityEngine.UI.Image>().sprite = spi [N10-1];
		} else {
			anh1.GetComponent<UnityEngine.UI.Image>().sprite = ui;
		}

		// The second and third slots read the fields; each write in conN updates the field and its
		// key together, so they stay equal.
		if (N11 != 0) {
			anh2.GetComponent<UnityEngine.UI.Image>().sprite = spi [N11-1];
		} else {
			anh2.GetComponent<UnityEngine.UI.Image>().sprite = ui;
		}

		if (N111 != 0) {
			anh3.GetComponent<UnityEngine.UI.Image>().sprite = spi [N111-1];
		} else {
			anh3.GetComponent<UnityEngine.UI.Image>().sprite = ui;
		}

	}

	/// <summary>
	/// Empties all three slots and clears chose but leaves k alone, so unlocked entries stay
	/// unlocked and can be picked again; the next Update shows the placeholders.
	/// </summary>
	public void Reload () {
		slot1 = 0; 
		slot2 = 0; 
		slot3 = 0;

		N1 = 0;
		PlayerPrefs.SetInt ("pla1", N1);
		N11 = 0;
		PlayerPrefs.SetInt ("pla11", N11);
		N111 = 0;
		PlayerPrefs.SetInt ("pla111", N111);

		for (int i = 0; i < chose.Length; i++) {
			chose [i] = false;
		}
	}


	/// <summary>
	/// Tries to place entry 1 (index 0). The three checks run in order within one call, and the
	/// first two set chose[0], so at most one of them fires. With slot1 empty it fills the first
	/// slot; with only slot1 filled it fills the second; with both filled it writes the third.
	/// Nothing happens when k[0] is 0 or entry 1 already sits in slot one or two.
	/// </summary>
	public void con1 () {
		N1 = 1;
		// Trace from a cleared state with k = {1, 1, ...}: con1 stores 1 in "pla1" and sets
		// chose[0] and slot1 to 1, so the next check fails on chose[0]. A following con2 skips
		// this check because slot1 is 1, then fills the second slot with 2.
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		// The slot1 != 0 test keeps this branch from running before the first slot is filled, and
		// chose stops it from firing in the same call as the branch above.
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 1;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		// Runs only once both counters are set. Because chose is not set here, calling con1 again
		// repeats this write, and a call from another conN overwrites N111.
		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 1;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Same three checks for entry 2, reading k[1] and chose[1]; a successful pick stores 2.
	/// </summary>
	public void con2 () {
		N1 = 2;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 2;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 2;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 3 uses index 2; when k[2] is 0, the call only changes N1 to 3 and stores nothing.
	/// </summary>
	public void con3 () {
		N1 = 3;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 3;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 3;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 4: if it already fills slot one or two, chose[3] blocks all three branches.
	/// </summary>
	public void con4 () {
		N1 = 4;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 4;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 4;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 5; a pick of 5 later draws spi[4] in that slot's image.
	/// </summary>
	public void con5 () {
		N1 = 5;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 5;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 5;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 6 needs k and chose to hold at least 6 items, or the indexing throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void con6 () {
		N1 = 6;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 6;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 6;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 7; once both counters are 1, this call can only rewrite the third slot's value to 7.
	/// </summary>
	public void con7 () {
		N1 = 7;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 7;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 7;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 8, index 7; after Reload clears chose, it can be placed again.
	/// </summary>
	public void con8 () {
		N1 = 8;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 8;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 8;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 9; if slot one is full and slot two empty, 9 goes to "pla11" and N11.
	/// </summary>
	public void con9 () {
		N1 = 9;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 9;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 9;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 10 maps to k[9], chose[9] and, once drawn, spi[9].
	/// </summary>
	public void con10 () {
		N1 = 10;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 10;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 10;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 11; the first successful branch sets chose[10], which ends the call's effect.
	/// </summary>
	public void con11 () {
		N1 = 11;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 11;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 11;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 12 reads its unlock value from k[11], which Start filled from "pirate11".
	/// </summary>
	public void con12 () {
		N1 = 12;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 12;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 12;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 13; a locked entry (k[12] == 0) never reaches any slot.
	/// </summary>
	public void con13 () {
		N1 = 13;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 13;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 13;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 14; when it fills the first slot, only "pla1" records it, since N1 is overwritten on
	/// every call.
	/// </summary>
	public void con14 () {
		N1 = 14;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 14;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 14;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 15, index 14; arrays shorter than 15 make this method throw.
	/// </summary>
	public void con15 () {
		N1 = 15;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 15;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 15;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 16; calling it twice in a row fills at most one of the first two slots.
	/// </summary>
	public void con16 () {
		N1 = 16;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 16;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 16;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 17; with slots one and two full, it writes 17 to "pla111" and N111 each time it runs.
	/// </summary>
	public void con17 () {
		N1 = 17;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 17;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 17;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 18 uses k[17] and chose[17].
	/// </summary>
	public void con18 () {
		N1 = 18;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 18;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 18;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 19; if slot one already holds entry 19, this call leaves everything unchanged.
	/// </summary>
	public void con19 () {
		N1 = 19;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 19;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 19;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 20; a pick of 20 draws spi[19].
	/// </summary>
	public void con20 () {
		N1 = 20;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 20;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 20;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 21, index 20; the same three checks apply in the same order.
	/// </summary>
	public void con21 () {
		N1 = 21;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 21;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 21;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 22; it can reach the second slot only after some entry has filled the first.
	/// </summary>
	public void con22 () {
		N1 = 22;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 22;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 22;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 23 reads k[22], loaded from "pirate22".
	/// </summary>
	public void con23 () {
		N1 = 23;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 23;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 23;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 24; its third-slot write leaves chose[23] false, so it can still be placed later after
	/// Reload or Start.
	/// </summary>
	public void con24 () {
		N1 = 24;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 24;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 24;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 25, index 24; k and chose must hold at least 25 items.
	/// </summary>
	public void con25 () {
		N1 = 25;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 25;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 25;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 26; a successful first-slot pick sets slot1 to 1 and stores 26 in "pla1".
	/// </summary>
	public void con26 () {
		N1 = 26;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 26;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 26;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 27; a pick of 27 is drawn as spi[26].
	/// </summary>
	public void con27 () {
		N1 = 27;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 27;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 27;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 28 uses index 27 in k and chose.
	/// </summary>
	public void con28 () {
		N1 = 28;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 28;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 28;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 29; if k[28] is 0 the only change is N1 becoming 29.
	/// </summary>
	public void con29 () {
		N1 = 29;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 29;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 29;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 30; second-slot picks write both N11 and "pla11" with 30.
	/// </summary>
	public void con30 () {
		N1 = 30;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 30;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 30;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 31, index 30; it is blocked once it sits in slot one or two.
	/// </summary>
	public void con31 () {
		N1 = 31;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 31;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 31;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 32; it needs at least 32 items in k and chose.
	/// </summary>
	public void con32 () {
		N1 = 32;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 32;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 32;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 33 reads k[32] and chose[32].
	/// </summary>
	public void con33 () {
		N1 = 33;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 33;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 33;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 34; a pick of 34 later draws spi[33].
	/// </summary>
	public void con34 () {
		N1 = 34;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 34;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 34;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 35; when both counters are 1, it replaces whatever the third slot held with 35.
	/// </summary>
	public void con35 () {
		N1 = 35;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 35;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 35;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 36, index 35; it follows the same order: first slot, then second, then third.
	/// </summary>
	public void con36 () {
		N1 = 36;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 36;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 36;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 37 uses k[36], loaded from "pirate36".
	/// </summary>
	public void con37 () {
		N1 = 37;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 37;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 37;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 38; a first-slot pick stores 38 in "pla1", which Update reads back each frame.
	/// </summary>
	public void con38 () {
		N1 = 38;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 38;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 38;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 39, index 38; a locked or already-placed entry changes only N1.
	/// </summary>
	public void con39 () {
		N1 = 39;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 39;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 39;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}

	/// <summary>
	/// Entry 40, the highest entry here; it needs k, chose and spi to hold at least 40 items, and a
	/// pick of 40 draws spi[39].
	/// </summary>
	public void con40 () {
		N1 = 40;
		if (k [N1 - 1] != 0 && slot1 == 0 && !chose [N1 - 1]) {
			PlayerPrefs.SetInt ("pla1", N1);
			chose [N1 - 1] = true;
			slot1++;
		}
		if (k [N1 - 1] != 0 && slot2 == 0 && slot1 != 0 && !chose [N1 - 1]) {
			N11 = 40;
			PlayerPrefs.SetInt ("pla11", N11);
			chose [N1 - 1] = true;
			slot2++;
		}

		if (k [N1 - 1] != 0 && slot2 != 0 && slot1 != 0 && !chose [N1 - 1]) {
			N111 = 40;
			PlayerPrefs.SetInt ("pla111", N111);
		}
	}
}
