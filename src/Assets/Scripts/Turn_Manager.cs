/*
 * Keeps whose turn it is and relays each roll. baari indexes colours and starts at -1, so the
 * first Update picks the first colour that plays and has not won. On a human's turn the roll
 * button shows. On a CPU's turn Enemy_AI.rollDice is set, and AIRoll spins the dice every frame
 * until StopDice. Either way, DeactivateButton marks the roll as landed, and the next Update notes
 * a six and calls that colour's StopTheDice. After a move, PerformNextTurn makes a lone remaining
 * colour lose; otherwise the turn passes unless a colour that has not won rolled a six.
 */
using UnityEngine;

public class Turn_Manager : MonoBehaviour
{
    public Color_Manager_Script[] colours;
    public Dice_Script dc;
    public GameObject rollButton;
    public int baari = -1;

    public int wonPos;
    public string first;
    public string second;
    public string third;
    public string fourth;

    private bool diceGhoomRaha;
    private bool rollKaIntezaar;
    private bool diceAaya;
    private bool chhakka;

    void Update()
    {
        if (baari < 0)
        {
            AgliBaari();
            BaariDo();
        }
        if (diceGhoomRaha)
        {
            dc.RollDice();
        }
        if (diceAaya)
        {
            diceAaya = false;
            chhakka = dc.dInp == 6;
            colours[baari].StopTheDice();
        }
    }

    /// <summary>
    /// Needs at least one colour that plays and has not won, or the loop never ends.
    /// </summary>
    void AgliBaari()
    {
        do
        {
            baari = (baari + 1) % colours.Length;
        } while (!colours[baari].amIPlayin || colours[baari].haveWon);
    }

    void BaariDo()
    {
        if (colours[baari].CPU)
        {
            colours[baari].GetComponent<Enemy_AI>().rollDice = true;
        }
        else
        {
            rollKaIntezaar = true;
            rollButton.SetActive(true);
            dc.EnableArrow();
        }
    }

    public void PerformNextTurn()
    {
        colours[baari].diceInput = 0;
        int bache = 0;
        Color_Manager_Script aakhri = null;
        foreach (Color_Manager_Script cm in colours)
        {
            if (cm.amIPlayin && !cm.haveWon)
            {
                bache++;
                aakhri = cm;
            }
        }
        if (bache == 1)
        {
            aakhri.ILOST();
            return;
        }
        if (!chhakka || colours[baari].haveWon)
        {
            AgliBaari();
        }
        BaariDo();
    }

    public void AIRoll()
    {
        diceGhoomRaha = true;
    }

    public void StopDice()
    {
        diceGhoomRaha = false;
        rollKaIntezaar = true;
        dc.StopDice();
    }

    public void DeactivateButton()
    {
        rollButton.SetActive(false);
        if (rollKaIntezaar)
        {
            rollKaIntezaar = false;
            diceAaya = true;
        }
    }
}
