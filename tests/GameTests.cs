/*
 * xUnit tests that play the example Board through its commands, with dice faces forced by seeding
 * UnityEngine.Random. NewBoard builds a board and runs it to the first stop. Roll finds the seed
 * for a wanted face and presses R. Place and ThreeGreenPiecesWon set pieces on squares without
 * taking a turn, and CpuMoves drives Blue's Enemy_AI by hand. The stubs keep one static scene,
 * input and Random, so each test builds its own Board, and tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using admob;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on the example's board; the engine's world is one, so tests run one at a time.
public class GameTests
{
    static Board NewBoard(int players)
    {
        Board b = new Board(players, false);
        b.Run();
        return b;
    }

    // Seeds Random so that the next R roll of Board.HoldFrames frames gives this value, then rolls.
    static void Roll(Board b, int value)
    {
        // Replays the draws a roll would make under each seed from 0 upward: HoldFrames draws of
        // Range(0, 2), then the face from Range(1, 7). On a match it reseeds, so the real roll
        // repeats the same draws. A value outside 1 to 6 never matches, so the search does not
        // end.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            for (int i = 0; i < Board.HoldFrames; i++)
            {
                UnityEngine.Random.Range(0, 2);
            }
            if (UnityEngine.Random.Range(1, 7) == value)
            {
                UnityEngine.Random.InitState(seed);
                b.Command("r");
                return;
            }
        }
    }

    static Goti_Status Piece(Board b, int colour, int piece)
    {
        return b.colours[colour].meriGotiya[piece].GetComponent<Goti_Status>();
    }

    static void Place(Goti_Status gs, int square)
    {
        // Taking no turn; the position is copied from the path, so position-based cuts and
        // FlagLogics see the piece there.
        gs.myState = Goti_Status.typeOfState.play;
        gs.pathIndex = square;
        gs.transform.position = gs.cms.myPath[square].position;
    }

    static void ThreeGreenPiecesWon(Board b)
    {
        for (int g = 0; g < 3; g++)
        {
            Place(Piece(b, 0, g), 56);
            Piece(b, 0, g).myState = Goti_Status.typeOfState.won;
        }
    }

    // What Enemy_AI.StopRolling and Color_Manager_Script.StopTheDice hand the CPU, with a given dice.
    static void CpuMoves(Board b, int dice)
    {
        Enemy_AI ai = b.colours[2].GetComponent<Enemy_AI>();
        // dInp is set first because FlagLogics reads the dice script's value; diceInput is what
        // canBePlayed reads.
        b.dc.dInp = dice;
        foreach (Goti_Status gs in ai.myPieces)
        {
            gs.FlagLogics();
        }
        b.colours[2].diceInput = dice;
        ai.MovePiece();
    }

    [Fact]
    public void PlayersChooseTheColoursAndOnePlaysTheCpu()
    {
        // With one or two players Green and Blue play, three adds Yellow and four adds Red; Blue
        // is the CPU only with one player.
        string[] playing = { "Green Blue", "Green Blue", "Green Yellow Blue", "Green Yellow Blue Red" };
        for (int n = 1; n <= 4; n++)
        {
            Board b = NewBoard(n);
            Assert.Equal(playing[n - 1], string.Join(" ", b.colours.Where(c => c.amIPlayin).Select(c => c.myName)));
            Assert.Equal(n == 1, b.colours[2].CPU);
            Assert.Equal(n >= 4, b.colours[3].meriGotiya[0].activeSelf);
        }
    }

    [Fact]
    public void TheChosenArenaIsShownAndChangeArenaWrapsRound()
    {
        int before = NewBoard(2).gm.arenaIndex;
        Board b = new Board(2, true);
        // arenaIndex flips between 0 and 1, so a second ChangeArena returns it to its start.
        Assert.Equal(1 - before, b.gm.arenaIndex);
        Engine.Frame();
        Assert.True(b.arenaManager.arenas[1 - before].activeSelf);
        Assert.False(b.arenaManager.arenas[before].activeSelf);
        b.gm.ChangeArena();
        Assert.Equal(before, b.gm.arenaIndex);
    }

    [Fact]
    public void ARollWithRReachesTheColourOnTurn()
    {
        Board b = NewBoard(2);
        Assert.Equal("Green to roll (r)", b.Show().Split('\n').Last());
        Roll(b, 6);
        Assert.Equal(6, b.colours[0].diceInput);
        Assert.True(b.rm.gameObject.activeSelf);
        Assert.True(Piece(b, 0, 3).isShowing);
    }

    [Fact]
    public void NoPlayablePiecePassesTheTurnAndASixKeepsIt()
    {
        Board b = NewBoard(2);
        // Green has no piece out, so a 3 passes the turn to Blue (2) and clears Green's dice;
        // Blue's six then keeps the turn with Blue.
        Roll(b, 3);
        Assert.Equal(2, b.tm.baari);
        Assert.Equal(0, b.colours[0].diceInput);
        Roll(b, 6);
        b.Command("1");
        Assert.Equal(2, b.tm.baari);
        Assert.True(b.tm.rollButton.activeSelf);
    }

    [Fact]
    public void APieceOpensOnSixMovesByTheDiceAndFinishesOnlyOnAnExactRoll()
    {
        Board b = NewBoard(2);
        Goti_Status g = Piece(b, 0, 0);
        Roll(b, 6);
        b.Command("1");
        Assert.Equal(0, g.pathIndex);
        // Green's only piece out moves without a click; Blue's 1 then finds nothing playable and
        // hands the turn back.
        Roll(b, 4);
        Assert.Equal(4, g.pathIndex);
        Assert.Equal(b.colours[0].myPath[4].position, g.transform.position);
        Roll(b, 1);
        Place(g, 53);
        // 53 + 5 = 58 is past 56, so the piece stays; after Blue's roll, 53 + 3 = 56 wins.
        Roll(b, 5);
        Assert.Equal(Goti_Status.typeOfState.play, g.myState);
        Roll(b, 1);
        Roll(b, 3);
        Assert.Equal(Goti_Status.typeOfState.won, g.myState);
    }

    [Fact]
    public void ACutSendsTheEnemyHomeButNotOnASafePoint()
    {
        Board b = NewBoard(2);
        Goti_Status blue1 = Piece(b, 2, 0), blue2 = Piece(b, 2, 1);
        Vector3 home = blue1.transform.position;
        // Blue's 36 is loop[10], Green's 10, which is not safe, so Green's 7 + 3 cuts it. Blue's
        // 34 is loop[8], a safe point, so 5 + 3 there cuts nothing.
        Place(blue1, 36);
        Place(Piece(b, 0, 0), 7);
        Roll(b, 3);
        Assert.Equal(Goti_Status.typeOfState.close, blue1.myState);
        Assert.Equal(home, blue1.transform.position);
        Roll(b, 1);
        Place(blue2, 34);
        Place(Piece(b, 0, 1), 5);
        Roll(b, 3);
        b.Command("2");
        Assert.Equal(8, Piece(b, 0, 1).pathIndex);
        Assert.Equal(Goti_Status.typeOfState.play, blue2.myState);
    }

    [Fact]
    public void AClickMovesOnlyAHighlightedPiece()
    {
        Board b = NewBoard(2);
        Place(Piece(b, 2, 0), 10);
        Roll(b, 6);
        Vector3 blue = Piece(b, 2, 0).transform.position;
        // Blue's piece is not playable on Green's roll, so the click leaves it where it is and the
        // pick still waits.
        Input.Click(new Vector3(blue.x, blue.z, 0));
        Engine.Frame();
        Assert.Equal(10, Piece(b, 2, 0).pathIndex);
        Assert.True(b.rm.gameObject.activeSelf);
        b.Command("2");
        Assert.Equal(0, Piece(b, 0, 1).pathIndex);
        Assert.False(Piece(b, 0, 2).isShowing);
    }

    [Fact]
    public void TheCpuRollsAndMovesByItself()
    {
        Board b = NewBoard(1);
        Place(Piece(b, 2, 0), 10);
        Roll(b, 3);
        // Three Blue pieces at home count -1 each and one is at 10, so the sum is 7; a larger sum
        // means Blue moved on its own turn after Green's 3 passed.
        Assert.True(b.colours[2].meriGotiya.Sum(g => g.GetComponent<Goti_Status>().pathIndex) > 7);
        Assert.Equal(0, b.tm.baari);
        Assert.True(b.tm.rollButton.activeSelf);
    }

    [Fact]
    public void FourPiecesHomeRankTheColourAndTheLastLeftLoses()
    {
        Board b = NewBoard(2);
        ThreeGreenPiecesWon(b);
        Place(Piece(b, 0, 3), 55);
        // 55 + 1 = 56 finishes Green's last piece; with two players only Blue is left, so Blue
        // loses and the game ends.
        Roll(b, 1);
        Assert.Equal("Green", b.tm.first);
        Assert.Equal("Blue", b.tm.second);
        Assert.True(b.colours[2].haveLost);
        Assert.True(b.colours[0].OnWinObj.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(b.tm.rollButton.activeSelf);
        Assert.EndsWith("Game over", b.Show());
    }

    [Fact]
    public void TheAdsStartAndShowImageAdShowsTheInterstitial()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Board b = NewBoard(1);
            // The stub's Debug.Log writes to Console, so the captured output holds the ad logs;
            // after an interstitial is shown, one is expected to be loaded again.
            Assert.Contains("banner defaultBanner 736x50", output.ToString());
            Assert.True(Admob.Instance().isInterstitialReady());
            b.Command("ad");
            Assert.Contains("interstitial shown", output.ToString());
            Assert.True(Admob.Instance().isInterstitialReady());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    // The rules the jobs rest on.

    [Fact]
    public void WinningOnASixPassesTheTurnAndTheGameGoesOn()
    {
        Board b = NewBoard(3);
        ThreeGreenPiecesWon(b);
        Place(Piece(b, 0, 3), 50);
        // 50 + 6 = 56 wins. A six by a colour that has won does not keep the turn, so Yellow (1)
        // goes next and Blue still plays.
        Roll(b, 6);
        Assert.Equal("Green", b.tm.first);
        Assert.Equal(1, b.tm.baari);
        Assert.False(b.GameOver);
    }

    [Fact]
    public void TheCpuCutsBeforeItGoesSafeAndSkipsAPieceThatCannotMove()
    {
        Board b = NewBoard(1);
        Goti_Status[] blue = b.colours[2].GetComponent<Enemy_AI>().myPieces;
        Place(blue[0], 10);
        Place(blue[1], 20);
        Place(Piece(b, 0, 0), 49);
        // Blue's 10 + 3 = 13 is loop[39], a safe point, and 20 + 3 = 23 is loop[49], where Green
        // stands, so the AI cuts.
        CpuMoves(b, 3);
        Assert.Equal(23, blue[1].pathIndex);
        Assert.Equal(Goti_Status.typeOfState.close, Piece(b, 0, 0).myState);

        Place(blue[0], 54);
        Place(blue[2], 30);
        // 54 + 5 = 59 is past 56, so blue[0] cannot move.
        CpuMoves(b, 5);
        Assert.Equal(54, blue[0].pathIndex);
        Assert.Equal(28, blue[1].pathIndex);
    }
}
