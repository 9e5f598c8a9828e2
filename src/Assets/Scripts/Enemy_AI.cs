/*
 * Plays a computer-controlled side. Setting rollDice makes Update start a roll and stop it after a
 * random delay, after which each unfinished piece refreshes its move flags. When the side's
 * Color_Manager_Script calls MovePiece, the pieces are sorted into movable, won and closed lists.
 * On a 6, the code decides whether to open a closed piece. Other rolls with several choices go to
 * TurnNotOn6, which checks a fixed ladder of preferences over the movable pieces.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy_AI : MonoBehaviour
{
    public bool rollDice;
    public Turn_Manager tm;
    public Color_Manager_Script cms;
    public Goti_Status[] myPieces;
    public Goti_Status[] enemyPieces;
    public List<Goti_Status> playAblePieces;
    public List<Goti_Status> closedPieces;
    public List<Goti_Status> wonPieces;
    public Transform[] vicinityPath;

    void Start()
    {
        cms = GetComponent<Color_Manager_Script>();
    }
  
    void Update()
    {
        if (rollDice)
        {
            tm.AIRoll();
            // The roll lasts a random 0.3 to 2.1 seconds before StopRolling runs. Invoke finds
            // that method by name.
            float delay = Random.Range(0.3f, 2.1f);
            Invoke("StopRolling", delay);
            // The flag is cleared at once, so one request starts exactly one roll.
            rollDice = false;
        }
    }

    void StopRolling()
    {
        tm.StopDice();
        foreach(Goti_Status gs in myPieces)
        {
            // Won pieces are skipped, so only pieces still in play or closed refresh their flags.
            if(gs.myState != Goti_Status.typeOfState.won)
            {
                gs.FlagLogics();
            }
        }
    }

    public void MovePiece()
    {
        // A side that has lost never moves.
        if (!cms.haveLost)
        {
            int i = 0;
            closedPieces.Clear();
            Debug.Log("CPU Got " + cms.diceInput);
            int playable = 0;
            playAblePieces.Clear();
            int playWon = 0;
            wonPieces.Clear();
            // Each Add is overwritten at once, at the same index, by the piece being checked. So
            // all three lists end up holding exactly the matching pieces, and playable, playWon
            // and i equal their counts.
            foreach (Goti_Status gs in myPieces)
            {
                // Only pieces in the play state that can move count as playable, so closed pieces
                // are not included here.
                if (gs.myState == Goti_Status.typeOfState.play && gs.canBePlayed)
                {
                    playAblePieces.Add(gs);
                    playAblePieces[playable] = gs;
                    playable++;
                }
            }
            foreach (Goti_Status gs in myPieces)
            {
                if (gs.myState == Goti_Status.typeOfState.won)
                {
                    wonPieces.Add(gs);
                    wonPieces[playWon] = gs;
                    playWon++;
                }
            }
            foreach (Goti_Status gs in myPieces)
            {
                if (gs.myState == Goti_Status.typeOfState.close)
                {
                    closedPieces.Add(myPieces[0]);
                    closedPieces[i] = gs;
                    i++;
                }
            }

            // Any case with three or more closed pieces opens closedPieces[0]. So does the case
            // where closed plus won pieces make three or four, e.g. one closed and two won (sum
            // 3), or two closed and two won (sum 4).
            if (cms.diceInput == 6)
            {
                if (i + playWon == 4 && i != 0)
                {
                    closedPieces[0].PerformMovement();
                    Debug.Log("Since All were closed, CPU opened a piece");
                }
                else if (i + playWon == 3 && i != 0)
                {
                    closedPieces[0].PerformMovement();
                    Debug.Log("Since 3 were closed, CPU opened a piece");
                }
                else if (i <= 2 && i != 0)
                {
                    // rand is drawn here but used only when no opponent piece stands on the
                    // vicinity path.
                    int rand = Random.Range(1, 11);
                    if (isAnyOneInVicinity())
                    {
                        int pieceRand = Random.Range(0, closedPieces.Count);
                        int rand2 = Random.Range(1, 11);
                        // rand2 from 1 to 10 opens a random closed piece 9 times in 10. A roll of
                        // 10 moves a piece already out instead.
                        if (rand2 <= 9)
                        {
                            closedPieces[pieceRand].PerformMovement();
                            Debug.Log("CPU opened a piece coz there is a chance to attack player");
                        }
                        else if (rand2 > 9)
                        {
                            TurnNotOn6();
                        }
                    }
                    else if (!isAnyOneInVicinity())
                    {
                        // With no opponent nearby, closedPieces[0] is opened 3 times in 10, i.e.
                        // when rand is 1, 2 or 3.
                        if (rand <= 3)
                        {
                            closedPieces[0].PerformMovement();
                        }
                        else
                        {
                            TurnNotOn6();
                        }
                    }
                }
                else
                {
                    // This is reached only when no piece is closed, because three or more closed
                    // pieces are always handled above.
                    TurnNotOn6();
                }

            }
            else
            {
                // On other values, one movable piece only logs here. The move itself comes from
                // Color_Manager_Script.AfterDiceAction when its noOfPlaying is 1. Several movable
                // pieces go to TurnNotOn6, and none does nothing.
                if (playable == 1)
                {
                    Debug.Log("CPU had no choice so had to move the only piece");
                }
                if (playable > 1)
                {
                    TurnNotOn6();
                }

            }
        }
    }

    bool isAnyOneInVicinity()
    {
        foreach(Goti_Status gs in enemyPieces)
        {
            // Positions are compared on the x–z plane only, so height differences are ignored.
            Vector2 enemyPos = new Vector2(gs.transform.position.x, gs.transform.position.z);
            foreach (Transform vv in vicinityPath)
            {
                Vector2 vp = new Vector2(vv.position.x, vv.position.z);
                // Unity's Vector2 equality allows a very small tolerance. The method returns true
                // on the first opponent piece standing on any vicinity point.
                if(vp == enemyPos)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Each rung runs only while hasPlayed is still true, and the first move clears it, so at most
    /// one piece moves per call. Here hasPlayed set to true means no move has been made yet.
    /// </summary>
    void TurnNotOn6()
    {
        Debug.Log("CPU has choices because more than 1 are playable");
        List<Goti_Status> isCheckedSafe = new List<Goti_Status>();
        bool hasPlayed = true;
        if (hasPlayed)
        {
            // First choice: a piece off a safe spot that can capture.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (!gs.isSafe && gs.canCutSomeOne && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it was cutting enemy piece");
                    hasPlayed = false;
                }
            }
        }


        if (hasPlayed)
        {
            // Next: a piece on a safe spot that can capture.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (gs.isSafe && gs.canCutSomeOne && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it was cutting enemy piece");
                    hasPlayed = false;
                }
            }
        }
        

        if (hasPlayed)
        {
            foreach (Goti_Status gs in playAblePieces)
            {
                if (gs.isSafe && isCheckedSafe.Count == playAblePieces.Count && hasPlayed)
                {
                    foreach (Goti_Status Gs in isCheckedSafe)
                    {
                        if (!Gs.isChaser && hasPlayed)
                        {
                            Debug.Log("CPU moved " + gs.name + " since all pieces were safe it was not being chased by player");
                            hasPlayed = false;
                            Gs.PerformMovement();
                        }
                    }
                    if (hasPlayed)
                    {
                        playAblePieces[playAblePieces.Count - 1].PerformMovement();
                        Debug.Log("CPU moved " + gs.name + " since all pieces were safe and all were being chased by player");
                        hasPlayed = false;
                    }
                }
            }
        }

        if (hasPlayed)
        {
            // Next: an exposed piece whose move makes it safe.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (!gs.isSafe && gs.becomingSafe && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it becoming safe");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            // Next: an exposed piece not flagged as at risk of attack.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (!gs.isSafe && !gs.mightGetAttacked && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it has least chances of getting cut");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            foreach (Goti_Status gs in playAblePieces)
            {
                // Chasing counts only when the roll is below chaseGap, e.g. chaseGap 5 accepts
                // rolls 1 to 4, while a 5 or 6 skips this rung.
                if (!gs.isSafe && gs.canChase && hasPlayed && cms.diceInput < gs.chaseGap)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it could chase player");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            foreach (Goti_Status gs in playAblePieces)
            {
                if (gs.isSafe && gs.canChase && hasPlayed && cms.diceInput < gs.chaseGap)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it could chase player");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            // A safe piece that stays safe comes after all the exposed-piece chase options.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (gs.isSafe && gs.becomingSafe && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it was becoming safe");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            // Next: a safe piece not flagged as at risk.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (gs.isSafe && !gs.mightGetAttacked && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it had least chance of being attacked");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            // Next: an exposed piece flagged as winning.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (!gs.isSafe && gs.winning && hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU played " + gs.name + " because it was winning");
                    hasPlayed = false;
                }
            }
        }
        if (hasPlayed)
        {
            // Fallback: moves playAblePieces[0]. The flag is cleared after the first iteration
            // either way. An empty list moves nothing.
            foreach (Goti_Status gs in playAblePieces)
            {
                if (hasPlayed)
                {
                    gs.PerformMovement();
                    Debug.Log("CPU moved because there was no futile turn it could detect");
                }
                hasPlayed = false;
            }
        }
        Debug.Log("CPU had choice and moved");
        
    }
}
