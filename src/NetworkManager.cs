/*
 * Runs the lobby over legacy networking: a host registers a named room with the master server, and
 * other players request, list and join those rooms. Start clears any cached host list and reads
 * the character choice k from PlayerPrefs. Update keeps the room name and screen size current for
 * OnGUI, and picks up the host list once it arrives. Once a server is up, its character spawns at
 * p; once a client connects, its character spawns at e. In both cases the matching controls are
 * spawned two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkManager : MonoBehaviour {
    [SerializeField]
    private const string TenGame="Naturo";
    public GameObject Can;
    public GameObject TenRoom;
    
    public float height;
    public float width;
    public string gameName;
    private bool isRefreshingHostList = false;
    public Vector2 scrollPosition = new Vector2(0, 0);
    private HostData[] hostList;
    public GameObject[] pla;
    public GameObject[] contr;
    public GameObject[] ene;
    public GameObject[] contr1;
    public Transform p;                    public Transform e;
    
    public int k;

    
    
    // Start is called before the first frame update
    private void Start()
    {
        MasterServer.ClearHostList();
        // k is 1-based: every prefab array below is read at k-1, so a value of 2 selects element
        // 1.
        k = PlayerPrefs.GetInt("pla1");

        PlayerPrefs.SetInt("Ho", 0);

    }

    private void OnGUI()
    {

        // The room list shows only while this instance is neither hosting nor connected.
        if (!Network.isClient && !Network.isServer)
        {
           
            if (hostList != null)
            {
                // With a 1200-wide screen the view starts at x = 800 - 150 = 650 and is 400 wide.
                // The content is one eighth of the screen height per room, plus 100.
                scrollPosition = GUI.BeginScrollView(new Rect(2 * width / 3-width/8, 10, width / 3, height * 7 / 8), scrollPosition, new Rect(0, 0, width / 3, hostList.Length * height / 8+100));
                for (int i = 0; i < hostList.Length; i++)
                {
                    if (GUI.Button(new Rect(0, i * height / 8, width / 3.5f, height / 8), hostList[i].gameName))
                        JoinServer(hostList[i]);
                }
                GUI.EndScrollView();
            }
        }
    }

    
    public void StartServer()
    {
        if (gameName != string.Empty && gameName !=null)
        {
            
            // Allows up to 5 connections on port 25000, using NAT punchthrough when the machine
            // has no public address.
            Network.InitializeServer(5, 25000, !Network.HavePublicAddress());
         
            MasterServer.RegisterHost(TenGame, gameName);
            Can.SetActive(false);
        }
    }
    /// <summary>
    /// Unity calls this once InitializeServer succeeds, so only the host spawns from pla and contr.
    /// </summary>
    private void OnServerInitialized()
    {
        PlayerPrefs.SetInt("Ho", 1);
        SpawnPlayer();
    }
    
    
    private void Update()
    {

        // The room name is read from the TenRoom Text every frame, so StartServer always uses what
        // is currently shown.
        gameName = TenRoom.GetComponent<Text>().text.ToString();
        width = Screen.width;
        height = Screen.height;
        // The flag clears once a reply arrives, either here or in OnMasterServerEvent. Until then,
        // further RefreshHostList calls do nothing.
        if (isRefreshingHostList && MasterServer.PollHostList().Length > 0)
        {
            isRefreshingHostList = false;
            hostList = MasterServer.PollHostList();
        }
    }
   public void RefreshHostList()
    {
        if (!isRefreshingHostList)
        {
            isRefreshingHostList = true;
            MasterServer.ClearHostList();
            MasterServer.RequestHostList(TenGame);
        }
    }

    private void OnMasterServerEvent(MasterServerEvent msEvent)
    {
        if (msEvent == MasterServerEvent.HostListReceived && isRefreshingHostList)
        {
            isRefreshingHostList = false;
            hostList = MasterServer.PollHostList();
        }
    }

    void JoinServer(HostData hostData)
    {
        Network.Connect(hostData);
        Can.SetActive(false);
        
       
        
    }
    /// <summary>
    /// Unity calls this on a client after Connect succeeds, so joiners spawn from ene and contr1 at
    /// e.
    /// </summary>
    private void OnConnectedToServer()
    {
        SpawnEne();
    }

    private void SpawnPlayer()
    {
        if (k == 0) return;
        // Takes x and y from p, but z from the prefab itself.
        Network.Instantiate(pla[k-1], new Vector3(p.transform.position.x, p.transform.position.y, pla[k-1].transform.position.z), Quaternion.identity, 0);

        StartCoroutine(InDK());
    }
    /// <summary>
    /// Waits two seconds after the character spawns, then spawns the controls at the prefab's own
    /// position.
    /// </summary>
    IEnumerator InDK()
    {
        yield return new WaitForSeconds(2f);
        Network.Instantiate(contr[k-1], contr[k-1].transform.position, Quaternion.identity, 0);
    }
    
    private void SpawnEne()
    {
        if (k == 0) return;
        Network.Instantiate(ene[k - 1], new Vector3(e.transform.position.x, e.transform.position.y, ene[k-1].transform.position.z), Quaternion.identity, 0);

        StartCoroutine(InDK1());
    }
    IEnumerator InDK1()
    {
        yield return new WaitForSeconds(2f);
        Network.Instantiate(contr1[k-1], contr1[k-1].transform.position, Quaternion.identity, 0);

    }
     /// <summary>
     /// Leaves the session and removes this room from the master server's list.
     /// </summary>
     public void DIS()
    {
        Network.Disconnect();
        MasterServer.UnregisterHost();
    }

}
