/*
 * Holds one piece's state and moves it: home, in play or won, its index on its colour's path, and
 * whether it is highlighted. A click goes through canBePlayed to PerformMovement. That method
 * opens a piece on a six or advances it by the dice, and it sends home any enemy in play on the
 * same non-safe square. It then clears the dice and hands the turn to Turn_Manager. FlagLogics
 * sets the flags the AI reads from the dice script's value. Enemies are located by comparing world
 * positions with this colour's path squares, since colours share loop squares only through equal
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class Goti_Status : MonoBehaviour
{
    public enum typeOfState { close, play, won }
    public typeOfState myState = typeOfState.close;
    public Color_Manager_Script cms;
    /// <summary>
    /// -1 while the piece is home; otherwise its index on cms.myPath, 0 to 56.
    /// </summary>
    public int pathIndex = -1;
    public bool isShowing;

    public bool isSafe;
    public bool canCutSomeOne;
    public bool becomingSafe;
    public bool mightGetAttacked;
    public bool isChaser;
    public bool canChase;
    public int chaseGap;
    public bool winning;

    /// <summary>
    /// Set in Start from where the piece stands on its first frame, so the piece must be on its
    /// home spot then.
    /// </summary>
    private Vector3 gharKiJagah;

    void Start()
    {
        gharKiJagah = transform.position;
    }

    public bool canBePlayed
    {
        get
        {
            if (cms.diceInput == 0 || myState == typeOfState.won)
            {
                return false;
            }
            if (myState == typeOfState.close)
            {
                return cms.diceInput == 6;
            }
            // Finishing needs an exact roll: from 53, a 3 reaches 56 and plays, while a 5 would
            // give 58 and does not.
            return pathIndex + cms.diceInput < cms.myPath.Length;
        }
    }

    public void PerformMovement()
    {
        if (!canBePlayed)
        {
            return;
        }
        if (myState == typeOfState.close)
        {
            myState = typeOfState.play;
            // Opening puts the piece on its start, index 0, not six squares on.
            pathIndex = 0;
        }
        else
        {
            pathIndex += cms.diceInput;
        }
        transform.position = cms.myPath[pathIndex].position;
        if (pathIndex == cms.myPath.Length - 1)
        {
            myState = typeOfState.won;
        }
        else if (!IsSafePoint(pathIndex))
        {
            // Every enemy in play on this square goes home, so two enemies on one square are both
            // cut.
            foreach (Goti_Status dushman in DushmanGotiya())
            {
                if (dushman.transform.position == transform.position)
                {
                    dushman.GharJao();
                    Debug.Log(name + " cut " + dushman.name);
                    if (Game_Manager._gminstance.isSoundOn)
                    {
                        cms.mukkeKiAwaaz.Play();
                    }
                }
            }
        }
        cms.diceInput = 0;
        cms.StopShowingAll();
        cms.rm.gameObject.SetActive(false);
        cms.CalculatePlayables();
        cms.tm.PerformNextTurn();
    }

    void GharJao()
    {
        myState = typeOfState.close;
        pathIndex = -1;
        transform.position = gharKiJagah;
    }

    public void ShowICanPlay()
    {
        isShowing = true;
    }

    public void StopShowing()
    {
        isShowing = false;
    }

    public void FlagLogics()
    {
        // A home piece aims at index 0, and its pathIndex of -1 makes isSafe false. target is not
        // capped, so a target past 56 is neither winning nor safe.
        int target = myState == typeOfState.close ? 0 : pathIndex + cms.dc.dInp;
        winning = target == cms.myPath.Length - 1;
        isSafe = IsSafePoint(pathIndex);
        becomingSafe = IsSafePoint(target);
        canCutSomeOne = false;
        mightGetAttacked = false;
        isChaser = false;
        canChase = false;
        foreach (Goti_Status dushman in DushmanGotiya())
        {
            // k is the enemy's index on this colour's path, or -1 if its square is not there. Blue
            // at 20 with a 3 aims at 23; a Green piece on Green's 49 stands on loop[49], which is
            // Blue's 23 and not safe, so canCutSomeOne is set.
            int k = PathParJagah(dushman.transform.position);
            if (k < 0)
            {
                continue;
            }
            if (k == target && !becomingSafe)
            {
                canCutSomeOne = true;
            }
            if (target - k >= 1 && target - k <= 6)
            {
                mightGetAttacked = true;
            }
            if (pathIndex - k >= 1 && pathIndex - k <= 6)
            {
                isChaser = true;
            }
            // Keeps the nearest enemy ahead; chaseGap keeps its old value when canChase stays
            // false.
            if (k > pathIndex && (!canChase || k - pathIndex < chaseGap))
            {
                canChase = true;
                chaseGap = k - pathIndex;
            }
        }
    }

    List<Goti_Status> DushmanGotiya()
    {
        List<Goti_Status> dushman = new List<Goti_Status>();
        foreach (Color_Manager_Script cm in cms.tm.colours)
        {
            if (cm == cms)
            {
                continue;
            }
            foreach (GameObject gt in cm.meriGotiya)
            {
                Goti_Status gs = gt.GetComponent<Goti_Status>();
                if (gs.myState == typeOfState.play)
                {
                    dushman.Add(gs);
                }
            }
        }
        return dushman;
    }

    int PathParJagah(Vector3 pos)
    {
        for (int i = 0; i < cms.myPath.Length; i++)
        {
            if (cms.myPath[i].position == pos)
            {
                return i;
            }
        }
        return -1;
    }

    bool IsSafePoint(int square)
    {
        if (square < 0 || square >= cms.myPath.Length)
        {
            return false;
        }
        foreach (Transform sp in cms.safePoints)
        {
            if (sp.position == cms.myPath[square].position)
            {
                return true;
            }
        }
        return false;
    }
}
