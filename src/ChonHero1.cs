/*
 * Tracks up to three picks from a roster of numbered entries, numbered from 1 upward, and shows
 * them in three UI images. Each conK method offers entry K: it fills the first open pick, stores
 * it in PlayerPrefs under "pla1", "pla11" or "pla111", and, for the first two picks, marks
 * chose[K-1] so that entry is refused afterwards. Update redraws the images every frame while
 * Ran1dom.Ran is false, mapping a pick value k to spi[k-1] and 0 to the ui sprite. Start and
 * Reload both return every pick, counter, flag and stored key to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChonHero1 : MonoBehaviour
{
    /// <summary>
    /// One flag per entry, indexed K-1 for conK; true once that entry fills the first or second
    /// pick. Its length is set outside this code and must be at least 46 for con46, because every
    /// conK indexes chose[K-1] with no bounds check and a shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public bool[] chose;
    /// <summary>
    /// anh1, anh2 and anh3 each need an Image component; Update swaps their sprites to show the
    /// first, second and third pick.
    /// </summary>
    public GameObject anh1;
    public GameObject anh2;
    public GameObject anh3;
  

    /// <summary>
    /// Holds the K of the most recent conK call, set before any check runs; the first pick itself
    /// lives in the "pla1" key, which is what Update reads.
    /// </summary>
    public int N1;
    /// <summary>
    /// Second pick value, 0 when empty; mirrored to "pla11" and read directly by Update for anh2.
    /// </summary>
    public int N11;
    /// <summary>
    /// Third pick value, 0 when empty; mirrored to "pla111" and read by Update for anh3. A later
    /// conK call with an untaken entry overwrites it.
    /// </summary>
    public int N111;
    /// <summary>
    /// slot1 and slot2 go from 0 to 1 when the first and second picks are filled; the conK branches
    /// test them to decide which pick is open.
    /// </summary>
    public int slot1;
    public int slot2;
    public int slot3;

    /// <summary>
    /// Placeholder sprite shown in any image whose pick value is 0.
    /// </summary>
    public Sprite ui;
    /// <summary>
    /// The sprite for entry k sits at spi[k-1], so entry 1 uses spi[0] and entry 46 uses spi[45];
    /// the array needs one sprite for every entry that can be picked and shown.
    /// </summary>
    public Sprite[] spi;
    /// <summary>
    /// Runs once before the first Update and wipes every pick, including the PlayerPrefs keys, so
    /// values persisted from an earlier session are cleared rather than restored.
    /// </summary>
    void Start()
    {
        slot1 = 0;
        slot2 = 0;
        slot3 = 0;

        N1 = 0;
        // Writing 0 to each key matters because Update reads "pla1" from PlayerPrefs, not from N1;
        // a leftover nonzero value there would show a sprite before any pick is made.
        PlayerPrefs.SetInt("pla1", N1);
        N11 = 0;
        PlayerPrefs.SetInt("pla11", N11);
        N111 = 0;
        PlayerPrefs.SetInt("pla111", N111);

        // Clearing every flag lets all entries be picked again; the loop follows chose.Length, so
        // it works with any array size.
        for (int i = 0; i< chose.Length; i++)
        {
            chose[i] = false;
        }
    }
    /// <summary>
    /// Redraws all three images every frame from the current pick values; while Ran1dom.Ran is true
    /// nothing is touched, so the images keep whatever sprites they last had.
    /// </summary>
    void Update()
    {
        // The first image takes its value from the stored key, while the second and third use the
        // fields N11 and N111; conK keeps key and field in step for those two.
        int x = PlayerPrefs.GetInt("pla1");
        
            if (Ran1dom.Ran==false)
            {
                if (x != 0)
                {
                    // A nonzero value k selects spi[k-1]; for example "pla1" = 3 shows spi[2]. A
                    // value larger than spi.Length throws.
                    anh1.GetComponent<Image>().sprite = spi[x - 1];

                }
                else
                {
                    anh1.GetComponent<Image>().sprite = ui;
                }

                // Same rule for the second pick: N11 = 7 shows spi[6], and 0 falls back to ui.
                if (N11 != 0)
                {
                    anh2.GetComponent<Image>().sprite = spi[N11 - 1];

                }
                else
                {
                    anh2.GetComponent<Image>().sprite = ui;
                }

                // Third pick: N111 = 12 shows spi[11].
                if (N111 != 0)
                {
                    anh3.GetComponent<Image>().sprite = spi[N111 - 1];

                }
                else
                {
                    anh3.GetComponent<Image>().sprite = ui;
                }


            }

        
    }

    /// <summary>
    /// Restores the same empty state as Start at any point during play: counters, the three pick
    /// values and their keys go to 0 and every chose flag to false, after which the next conK call
    /// fills the first pick again.
    /// </summary>
    public void Reload()
    {
        slot1 = 0;
        slot2 = 0;
        slot3 = 0;

        N1 = 0;
        PlayerPrefs.SetInt("pla1", N1);
        N11 = 0;
        PlayerPrefs.SetInt("pla11", N11);
        N111 = 0;
        PlayerPrefs.SetInt("pla111", N111);

        for (int i = 0; i < chose.Length; i++)
        {
            chose[i] = false;
        }
    }

    /// <summary>
    /// Offers entry 1. The three checks run in order within one call and at most one takes effect,
    /// since the first two mark chose[0] and that blocks the later checks. Trace from the empty
    /// state: con3 stores "pla1" = 3 and slot1 = 1; con7 then stores N11 = 7 and slot2 = 1; con3
    /// again only sets N1; con9 and con12 each write the third pick, leaving N111 = 12.
    /// </summary>
    public void con1()
    {
           
        // Set before the checks, so chose[N1-1] below is chose[0] for this method.
        N1 = 1;
        // The first pick is open only while slot1 is 0, and the entry must not already be taken.
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        // Reached in the same call after the first branch, but chose[0] is then true, so this
        // fires only when the first pick was filled by an earlier call.
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 1;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        // With both earlier picks full, the entry goes to the third pick. This branch sets neither
        // a chose flag nor a counter, so each later call with another untaken entry replaces N111
        // and "pla111".
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 1;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Same flow as con1 for entry 2: checks and marks chose[1] and, once stored, is shown with
    /// spi[1].
    /// </summary>
    public void con2()
    {
        
        N1 = 2;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 2;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 2;
            PlayerPrefs.SetInt("pla111", N111);
       
        }

    }

    /// <summary>
    /// Entry 3; flag chose[2], sprite spi[2]. Calling it again after it filled the first or second
    /// pick only changes N1.
    /// </summary>
    public void con3()
    {
        
        N1 = 3;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 3;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 3;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 4; flag chose[3], sprite spi[3]; chose needs at least 4 elements here.
    /// </summary>
    public void con4()
    {
        
        N1 = 4;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 4;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 4;
            PlayerPrefs.SetInt("pla111", N111);
        
        }

    }

    /// <summary>
    /// Entry 5, flag chose[4]; when both earlier picks are full it overwrites the third pick with
    /// 5.
    /// </summary>
    public void con5()
    {
        
        N1 = 5;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 5;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 5;
            PlayerPrefs.SetInt("pla111", N111);
        
        }

    }

    /// <summary>
    /// Entry 6; flag chose[5], sprite spi[5].
    /// </summary>
    public void con6()
    {
        
        N1 = 6;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 6;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 6;
            PlayerPrefs.SetInt("pla111", N111);
        
        }

    }

    /// <summary>
    /// Entry 7; flag chose[6]. In the trace at con1, calling it after con3 makes 7 the second pick
    /// and sets slot2 to 1.
    /// </summary>
    public void con7()
    {
        
        N1 = 7;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 7;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 7;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 8; flag chose[7], sprite spi[7].
    /// </summary>
    public void con8()
    {
        
        N1 = 8;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 8;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 8;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 9; flag chose[8]. As a third pick it leaves chose[8] false, so it can be picked again
    /// later.
    /// </summary>
    public void con9()
    {
        
        N1 = 9;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 9;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 9;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 10; flag chose[9], sprite spi[9].
    /// </summary>
    public void con10()
    {
        
        N1 = 10;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 10;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 10;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 11; flag chose[10], sprite spi[10].
    /// </summary>
    public void con11()
    {
        
        N1 = 11;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 11;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 11;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 12; flag chose[11]. In the con1 trace it ends as the third pick, shown with spi[11].
    /// </summary>
    public void con12()
    {
        
        N1 = 12;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 12;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 12;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }


    /// <summary>
    /// Entry 13; flag chose[12], sprite spi[12].
    /// </summary>
    public void con13()
    {
        
        N1 = 13;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 13;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 13;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 14; flag chose[13], sprite spi[13].
    /// </summary>
    public void con14()
    {
        
        N1 = 14;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 14;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 14;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 15; flag chose[14], sprite spi[14].
    /// </summary>
    public void con15()
    {
        
        N1 = 15;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 15;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 15;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 16; flag chose[15], sprite spi[15]; chose needs at least 16 elements.
    /// </summary>
    public void con16()
    {
        
        N1 = 16;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 16;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 16;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 17; flag chose[16], sprite spi[16].
    /// </summary>
    public void con17()
    {
        
        N1 = 17;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 17;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 17;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 18; flag chose[17], sprite spi[17].
    /// </summary>
    public void con18()
    {
        
        N1 = 18;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 18;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 18;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 19; flag chose[18], sprite spi[18].
    /// </summary>
    public void con19()
    {
        
        N1 = 19;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 19;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 19;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 20; flag chose[19], sprite spi[19].
    /// </summary>
    public void con20()
    {
        
        N1 = 20;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 20;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 20;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 21; flag chose[20], sprite spi[20].
    /// </summary>
    public void con21()
    {
        
        N1 = 21;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 21;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 21;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 22; flag chose[21], sprite spi[21].
    /// </summary>
    public void con22()
    {
        
        N1 = 22;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 22;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 22;
            PlayerPrefs.SetInt("pla111", N111);
           
        }

    }

    /// <summary>
    /// Entry 23; flag chose[22], sprite spi[22].
    /// </summary>
    public void con23()
    {
        
        N1 = 23;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 23;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 23;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 24; flag chose[23], sprite spi[23].
    /// </summary>
    public void con24()
    {
        
        N1 = 24;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 24;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 24;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 25; flag chose[24], sprite spi[24].
    /// </summary>
    public void con25()
    {
        
        N1 = 25;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 25;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 25;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 26; flag chose[25], sprite spi[25].
    /// </summary>
    public void con26()
    {
        
        N1 = 26;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 26;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 26;
            PlayerPrefs.SetInt("pla111", N111);
         
        }

    }

    /// <summary>
    /// Entry 27; flag chose[26], sprite spi[26].
    /// </summary>
    public void con27()
    {
        
        N1 = 27;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 27;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 27;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Entry 28; flag chose[27], sprite spi[27].
    /// </summary>
    public void con28()
    {
        
        N1 = 28;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 28;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 28;
            PlayerPrefs.SetInt("pla111", N111);

        }
    }

    /// <summary>
    /// Entry 29; flag chose[28], sprite spi[28].
    /// </summary>
    public void con29()
    {
        N1 = 29;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 29;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 29;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 30; flag chose[29], sprite spi[29]; both arrays need at least 30 elements for it.
    /// </summary>
    public void con30()
    {
        N1 = 30;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 30;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 30;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 31; flag chose[30], sprite spi[30].
    /// </summary>
    public void con31()
    {
        N1 = 31;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 31;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 31;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 32; flag chose[31], sprite spi[31].
    /// </summary>
    public void con32()
    {
        N1 = 32;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 32;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 32;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 33; flag chose[32], sprite spi[32].
    /// </summary>
    public void con33()
    {
        N1 = 33;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 33;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 33;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 34; flag chose[33], sprite spi[33].
    /// </summary>
    public void con34()
    {
        N1 = 34;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 34;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 34;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 35; flag chose[34], sprite spi[34].
    /// </summary>
    public void con35()
    {
        N1 = 35;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 35;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 35;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 36; flag chose[35], sprite spi[35].
    /// </summary>
    public void con36()
    {
        N1 = 36;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 36;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 36;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 37; flag chose[36], sprite spi[36].
    /// </summary>
    public void con37()
    {
        N1 = 37;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 37;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 37;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 38; flag chose[37], sprite spi[37].
    /// </summary>
    public void con38()
    {
        N1 = 38;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 38;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 38;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 39; flag chose[38], sprite spi[38].
    /// </summary>
    public void con39()
    {
        N1 = 39;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 39;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 39;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 40; flag chose[39], sprite spi[39].
    /// </summary>
    public void con40()
    {
        N1 = 40;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 40;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 40;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 41; flag chose[40], sprite spi[40].
    /// </summary>
    public void con41()
    {
        N1 = 41;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 41;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 41;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 42; flag chose[41], sprite spi[41].
    /// </summary>
    public void con42()
    {
        N1 = 42;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 42;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 42;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 43; flag chose[42], sprite spi[42].
    /// </summary>
    public void con43()
    {
        N1 = 43;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 43;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 43;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 44; flag chose[43], sprite spi[43].
    /// </summary>
    public void con44()
    {
        N1 = 44;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 44;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 44;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }

    /// <summary>
    /// Entry 45; flag chose[44], sprite spi[44].
    /// </summary>
    public void con45()
    {
        N1 = 45;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 45;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 45;
            PlayerPrefs.SetInt("pla111", N111);
          
        }

    }

    /// <summary>
    /// Highest entry: it indexes chose[45] and, when shown, spi[45], so both arrays need at least
    /// 46 elements for this call and its display to work.
    /// </summary>
    public void con46()
    {
        N1 = 46;
        if (slot1 == 0 && chose[N1-1] == false)
        {
            PlayerPrefs.SetInt("pla1", N1);
            chose[N1-1] = true;
            slot1++;
        }
        if (slot2 == 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N11 = 46;
            PlayerPrefs.SetInt("pla11", N11);
            chose[N1-1] = true;
            slot2++;
        }
        if (slot2 != 0 && slot1 != 0 && chose[N1-1] == false)
        {
            N111 = 46;
            PlayerPrefs.SetInt("pla111", N111);

        }

    }


}
