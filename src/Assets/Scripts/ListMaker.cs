/*
 * Builds the scoreboard while Tab is held or after the score button is pressed. It copies the
 * room's player list, sorts it by the "kill" custom property from highest to lowest, and creates
 * name, kill and death Text entries under the panels for each player's team. Dead players get
 * clones of the dead-style templates and living players get their team's templates. Entries from
 * the previous build are kept in a static array and destroyed first, so old rows do not pile up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class ListMaker : MonoBehaviour {

    /// <summary>
    /// Filled and cleared inside each ListMkr call, so it holds nothing between calls.
    /// </summary>
    private List<PhotonPlayer> pList = new List<PhotonPlayer>();
    private int k;

    public GameObject scorePanel;
    public GameObject tNamePanel;
    public GameObject ctNamePanel;
    public GameObject tScorePanel;
    public GameObject ctScorePanel;
    public GameObject tDeathPanel;
    public GameObject ctDeathPanel;

    public Text ctNameText;
    public Text tNameText;
    public Text ctScoreText;
    public Text tScoreText;
    public Text ctDeathText;
    public Text tDeathText;
    public Text deadNameText;
    public Text deadScoreText;
    public Text roomNameText;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Static, so every ListMaker shares it. Each listed player takes three slots, so 24 slots hold
    /// rows for eight players.
    /// </summary>
    private static Text[] temp = new Text[24];


    public void ScoreButton()
    {
        scorePanel.SetActive(true);
        ListMkr();
    }

    public void ScoreCloseButton()
    {
        scorePanel.SetActive(false);
    }
	
    void Update()
    {
        // GetKeyDown is true only on the frame of the press, so the board is built once and does
        // not update until the next press.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            scorePanel.SetActive(true);
            ListMkr();

        }

        else if (Input.GetKeyUp(KeyCode.Tab))
        {
            scorePanel.SetActive(false);

        }
    }

    public void ListMkr()
    {

        roomNameText.text = "Room name: " + PhotonNetwork.room.name;
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
           
            pList.Add(PhotonNetwork.playerList[i]);
        }

        // Entries are created in this order, so the highest kill count sits at the top of each
        // team column.
        pList = pList.OrderByDescending(a => a.allProperties["kill"]).ToList();

        for(int i = 0; i < pList.Count; i++)
        {
            Debug.Log((pList[i].allProperties["kill"]).ToString());
        }

        for (int i = 0; i < 24; i++)
        {
            // Skips empty slots left by an earlier build that had fewer players.
            if (temp[i] != null)
            {
                Destroy(temp[i].gameObject);
            }
        }

        // k is the next free slot. It rises by three for each player whose team is "ct" or "t".
        k = 0;
        for (int i = 0; i < pList.Count; i++)
        {
            
            // A player whose team is neither "ct" nor "t" gets no entries and takes no slots.
            if ((pList[i].allProperties["status"]).ToString() == "dead")
            {
                if ((pList[i].allProperties["team"]).ToString() == "ct")
                {
                    
                    // Name, kills and deaths go under three parallel panels in the same order, so
                    // the rows line up by position.
                    temp[k] = Instantiate(deadNameText);
                    temp[k].transform.parent = ctNamePanel.transform;
                    temp[k].text = pList[i].name.ToString();
                    k++;


                    temp[k] = Instantiate(deadScoreText);
                    temp[k].transform.parent = ctScorePanel.transform;
                    temp[k].text = (pList[i].allProperties["kill"]).ToString();
                    k++;

                    temp[k] = Instantiate(deadScoreText);
                    temp[k].transform.parent = ctDeathPanel.transform;
                    temp[k].text = (pList[i].allProperties["death"]).ToString();
                    k++;
                }

                else if ((pList[i].allProperties["team"]).ToString() == "t")
                {
                    temp[k] = Instantiate(deadNameText);
                    temp[k].transform.parent = tNamePanel.transform;
                    temp[k].text = pList[i].name.ToString();
                    k++;

                    temp[k] = Instantiate(deadScoreText);
                    temp[k].transform.parent = tScorePanel.transform;
                    temp[k].text = (pList[i].allProperties["kill"]).ToString();
                    k++;

                    temp[k] = Instantiate(deadScoreText);
                    temp[k].transform.parent = tDeathPanel.transform;
                    temp[k].text = (pList[i].allProperties["death"]).ToString();
                    k++;
                }
            }

            else
            {
                if ((pList[i].allProperties["team"]).ToString() == "ct")
                {
                    temp[k] = Instantiate(ctNameText);
                    temp[k].transform.parent = ctNamePanel.transform;
                    temp[k].text = pList[i].name.ToString();
                    k++;


                    temp[k] = Instantiate(ctScoreText);
                    temp[k].transform.parent = ctScorePanel.transform;
                    temp[k].text = (pList[i].allProperties["kill"]).ToString();
                    k++;

                    temp[k] = Instantiate(ctScoreText);
                    temp[k].transform.parent = ctDeathPanel.transform;
                    temp[k].text = (pList[i].allProperties["death"]).ToString();
                    k++;

                }

                else if ((pList[i].allProperties["team"]).ToString() == "t")
                {
                    temp[k] = Instantiate(tNameText);
                    temp[k].transform.parent = tNamePanel.transform;
                    temp[k].text = pList[i].name.ToString();
                    k++;

                    temp[k] = Instantiate(tScoreText);
                    temp[k].transform.parent = tScorePanel.transform;
                    temp[k].text = (pList[i].allProperties["kill"]).ToString();
                    k++;

                    temp[k] = Instantiate(tScoreText);
                    temp[k].transform.parent = tDeathPanel.transform;
                    temp[k].text = (pList[i].allProperties["death"]).ToString();
                    k++;

                }
            }

        }

        // Cleared so the next call does not add the same players a second time.
        pList.Clear();
        
    }
}
