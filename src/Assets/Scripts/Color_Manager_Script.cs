/*
 * Controls one colored side of the board: its four pieces, whether it takes part, its reaction to
 * each roll, and its final placement. Start sets participation from the player count in the shared
 * Game_Manager and hides the pieces of a side that sits out. StopTheDice copies the rolled value,
 * and half a second later the side either passes the turn or hands control to touch input or to
 * Enemy_AI. Placements are written into the shared Turn_Manager's counter and name slots.
 */
using UnityEngine;

public class Color_Manager_Script : MonoBehaviour
{
    public string myName = string.Empty;
    public bool amIPlayin;
    public Dice_Script dc;
    public GameObject[] meriGotiya = new GameObject[4];
    public Turn_Manager tm;
    public int diceInput;
    public bool canIPlay;
    public Raycast_Manager rm;

    public Transform[] myPath;
    public Transform[] safePoints;

    public int noOfPlaying;
    public bool CPU;

    public int noOfGotiyaWin;
    public GameObject OnWinObj;

    public bool haveWon;
    public bool haveLost;

    public AudioSource mukkeKiAwaaz;

    public Camera greenLane;
    public Camera redLane;
    public Camera yellowLane;
    public Camera blueLane;

    public Camera myMainCamera;
    
    void Start()
    {
        OnWinObj.SetActive(false);
        // One player: Green is human, Blue plays as CPU, and Yellow and Red sit out. Two players:
        // Green and Blue. Three adds Yellow. Four adds Red. CPU is set only in the one-player
        // case; a name outside these four keeps its inspector value of amIPlayin.
        if(Game_Manager._gminstance.GetPlayers()==1)
        {
            if (myName == "Green")
            {
                amIPlayin = true;
            } else if (myName == "Blue")
            {
                amIPlayin = true;
                CPU = true;
            } else if (myName == "Yellow") 
            {
                amIPlayin = false;
            } if (myName == "Red")
            {
                amIPlayin = false;
            }
        }
        else if (Game_Manager._gminstance.GetPlayers() == 2)
        {
            if (myName == "Green")
            {
                amIPlayin = true;
            }
            else if (myName == "Blue")
            {
                amIPlayin = true;
            }
            else if (myName == "Yellow")
            {
                amIPlayin = false;
            }
            if (myName == "Red")
            {
                amIPlayin = false;
            }
            }
        else if (Game_Manager._gminstance.GetPlayers() == 3)
        {
            if (myName == "Green")
            {
                amIPlayin = true;
            }
            else if (myName == "Blue")
            {
                amIPlayin = true;
            }
            else if (myName == "Yellow")
            {
                amIPlayin = true;
            }
            if (myName == "Red")
            {
                amIPlayin = false;
            }
            }
        else if (Game_Manager._gminstance.GetPlayers() == 4)
        {
            if (myName == "Green")
            {
                amIPlayin = true;
            }
            else if (myName == "Blue")
            {
                amIPlayin = true;
            }
            else if (myName == "Yellow")
            {
                amIPlayin = true;
            }
            if (myName == "Red")
            {
                amIPlayin = true;
            }
            }
        // Pieces of a side that sits out are deactivated.
        foreach (GameObject gt in meriGotiya)
        {
            gt.SetActive(amIPlayin);
        }
        CalculatePlayables();
    }

    private void Update()
    {
        // Recomputed every frame from the first four pieces, so meriGotiya must hold at least four
        // entries that each carry a Goti_Status.
        canIPlay = meriGotiya[0].GetComponent<Goti_Status>().canBePlayed ||
                   meriGotiya[1].GetComponent<Goti_Status>().canBePlayed ||
                   meriGotiya[2].GetComponent<Goti_Status>().canBePlayed ||
                   meriGotiya[3].GetComponent<Goti_Status>().canBePlayed;
    }

    public void StopTheDice()
    {
        diceInput = dc.dInp;

       // Invoke looks up AfterDiceAction by name, so renaming that method stops this call from
       // finding it.
       Invoke("AfterDiceAction", 0.5f);
    }

    private void AfterDiceAction()
    {
        // A side that has lost does nothing here and does not pass the turn.
        if(!haveLost)
        {
            if (!canIPlay)
            {
                Debug.Log(myName + " Could't do anything");
                // With no movable piece, control goes straight to the next side.
                tm.PerformNextTurn();
            }
            else
            {
                Debug.Log("Waiting for " + myName + "'s turn");
                // Refreshes noOfPlaying before it is checked for the single-piece auto-move below.
                CalculatePlayables();
                if (!CPU)
                {
                    // A human side enables the raycast manager for taps. A CPU side disables it
                    // and lets Enemy_AI choose the move.
                    rm.gameObject.SetActive(true);
                }
                else
                {
                    rm.gameObject.SetActive(false);
                    GetComponent<Enemy_AI>().MovePiece();
                }
                if (noOfPlaying == 1)
                {
                    // The loop keeps the last movable piece it meets, which is the only one when
                    // noOfPlaying is 1, and that piece is moved without waiting for input.
                    Goti_Status gs = new Goti_Status();
                    foreach (GameObject gg in meriGotiya)
                    {
                        if (gg.GetComponent<Goti_Status>().canBePlayed)
                        {
                            gs = gg.GetComponent<Goti_Status>();
                        }
                    }
                    gs.PerformMovement();
                }
                // Highlights every movable piece, including after the auto-move above.
                foreach (GameObject gt in meriGotiya)
                {
                    if (gt.GetComponent<Goti_Status>().canBePlayed)
                    {
                        gt.GetComponent<Goti_Status>().ShowICanPlay();

                    }
                }
            }
        }
       

    }

    public void StopShowingAll()
    {
        foreach(GameObject gt in meriGotiya)
        {
            gt.GetComponent<Goti_Status>().StopShowing();
        }
    }

    public void CalculatePlayables()
    {
        // For example, two pieces in the won state and one movable piece give noOfPlaying 1 and
        // noOfGotiyaWin 2, so the win check that follows does nothing.
        noOfPlaying = 0;
        foreach(GameObject gt in meriGotiya)
        {
            if (gt.GetComponent<Goti_Status>().canBePlayed)
            {
                noOfPlaying++;
            }
        }

        noOfGotiyaWin = 0;
        foreach(GameObject gt in meriGotiya)
        {
            if(gt.GetComponent<Goti_Status>().myState == Goti_Status.typeOfState.won)
            {
                noOfGotiyaWin++;
            }
        }
        CalculateIfIWin();
    }

    public void CalculateIfIWin()
    {
        // Only a participating side with all four pieces won can win.
        if(amIPlayin && noOfGotiyaWin == 4)
        {
            IWIN();
        }
    }

    public void IWIN()
    {
      
        OnWinObj.SetActive(true);
        haveWon = true;
        // wonPos is shared by all sides. The first winner raises it to 1 and fills first, the next
        // fills second, and so on. The child of OnWinObj at wonPos-1 shows the placement, e.g. the
        // second winner activates child 1.
        tm.wonPos++;
        if (tm.wonPos == 1)
        {
            tm.first = myName;
        }else if(tm.wonPos == 2)
        {
            tm.second = myName;
            
        }else if (tm.wonPos == 3)
        {
            tm.third = myName;
        }
        OnWinObj.transform.GetChild(tm.wonPos-1).gameObject.SetActive(true);
    }

    public void ILOST()
    {
         haveLost = true;
        // A losing side takes the slot after the current winners: wonPos 1 makes it second, 2
        // third, 3 fourth. With wonPos 0, no name is recorded.
        if (tm.wonPos == 1)
        {
            tm.second = myName;
        }
        else if (tm.wonPos == 2)
        {
            tm.third = myName;

        }
        else if (tm.wonPos == 3)
        {
            tm.fourth = myName;
        }
    }

    public void DisableAllCameras()
    {
        greenLane.enabled = false;
        blueLane.enabled = false;
        redLane.enabled = false;
        yellowLane.enabled = false;
        Debug.Log("Disabled all cameras");
    }

    public void EnableMainCamera(bool flag)
    {
        myMainCamera.enabled = flag;
    }
}
