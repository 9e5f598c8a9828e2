// The host's part, which Unity does in the real build: it builds in code what the menu and game scenes hold,
// runs the frames, hands in typed commands and shows the board as text.
using System.Text;
using UnityEngine;

public class Board
{
    /// <summary>
    /// Frames that R stays held for one roll; GameTests.Roll replays this many Random draws before
    /// the face it wants, so its seeds depend on this count.
    /// </summary>
    public const int HoldFrames = 10;
    private static readonly string[] names = { "Green", "Yellow", "Blue", "Red" };

    public Game_Manager gm;
    public Arena_Manager arenaManager;
    public Dice_Script dc;
    public Turn_Manager tm;
    public Raycast_Manager rm;
    /// <summary>
    /// Indexed in the order of names: 0 Green, 1 Yellow, 2 Blue, 3 Red. The same array becomes
    /// tm.colours, so Turn_Manager.baari indexes it too.
    /// </summary>
    public Color_Manager_Script[] colours = new Color_Manager_Script[4];

    public Board(int players, bool changeArena)
    {
        // the menu scene
        Engine.LoadScene();
        new GameObject("Game_Manager").AddComponent<Game_Manager>();
        new GameObject("AdMob_Manager").AddComponent<AdMob_Manager>();
        // One frame runs the new managers' Start and Update; Game_Manager._gminstance is read only
        // after it.
        Engine.Frame();
        gm = Game_Manager._gminstance;
        gm.SetPlayers(players);
        if (changeArena)
        {
            gm.ChangeArena();
        }

        // the game scene: a shared loop of 52 squares at x = 0..51, each colour's lane and home spots beside its start
        Engine.LoadScene();
        arenaManager = new GameObject("Arenas").AddComponent<Arena_Manager>();
        arenaManager.arenas = new GameObject[] { new GameObject("Arena 1"), new GameObject("Arena 2") };
        // The camera stands 20 units up. The stub's ScreenPointToRay starts the ray at that
        // height, and Physics.Raycast hits only colliders below the ray's start, so pieces at y =
        // 0 can be clicked.
        Camera.main = Spawn("Main Camera", 0, 0).AddComponent<Camera>();
        Camera.main.transform.position = new Vector3(0, 20, 0);
        dc = Spawn("Dice", -3, 3).AddComponent<Dice_Script>();
        dc.diceR = dc.gameObject.AddComponent<Renderer>();
        dc.diceArrow = Spawn("Dice Arrow", -3, 4).AddComponent<UnityEngine.UI.Image>();
        tm = new GameObject("Turn_Manager").AddComponent<Turn_Manager>();
        tm.dc = dc;
        dc.tm = tm;
        // It must start hidden: Turn_Manager shows it when a human is to roll, and Run stops on
        // that.
        tm.rollButton = new GameObject("Roll Button");
        tm.rollButton.SetActive(false);
        // Inactive until a human has a piece to pick; Run stops when it turns on, and
        // Goti_Status.PerformMovement turns it off.
        rm = new GameObject("Raycast_Manager").AddComponent<Raycast_Manager>();
        rm.gameObject.SetActive(false);
        GameObject onWin = new GameObject("OnWinObj");
        for (int i = 1; i <= 3; i++)
        {
            new GameObject("Rank " + i).transform.SetParent(onWin.transform);
        }
        Camera[] lanes = new Camera[4];
        Transform[] loop = new Transform[52];
        for (int k = 0; k < 52; k++)
        {
            loop[k] = Spawn("Square " + k, k, 0).transform;
        }
        Transform[] safePoints = new Transform[8];
        for (int c = 0; c < 4; c++)
        {
            lanes[c] = new GameObject(names[c] + " Lane Camera").AddComponent<Camera>();
            // Each colour's start loop[13c] and the square 8 further on are safe, giving loop
            // squares 0, 8, 13, 21, 26, 34, 39 and 47.
            safePoints[2 * c] = loop[13 * c];
            safePoints[2 * c + 1] = loop[13 * c + 8];
        }
        for (int c = 0; c < 4; c++)
        {
            Color_Manager_Script cm = new GameObject(names[c]).AddComponent<Color_Manager_Script>();
            cm.myName = names[c];
            cm.dc = dc;
            cm.tm = tm;
            cm.rm = rm;
            cm.OnWinObj = onWin;
            cm.mukkeKiAwaaz = cm.gameObject.AddComponent<AudioSource>();
            cm.greenLane = lanes[0];
            cm.yellowLane = lanes[1];
            cm.blueLane = lanes[2];
            cm.redLane = lanes[3];
            cm.myMainCamera = Camera.main;
            cm.safePoints = safePoints;
            // 57 squares: 0 to 50 on the shared loop and 51 to 56 on the colour's own lane; 56 is
            // the last, which Goti_Status treats as won.
            cm.myPath = new Transform[57];
            for (int i = 0; i < 51; i++)
            {
                // The path starts at the colour's own start and wraps: Blue's (c = 2) index 36 is
                // loop[(26 + 36) % 52] = loop[10], which is Green's index 10. Index 50 lies two
                // squares short of the start, so loop[13c - 1] (for Green, loop[51]) is never on
                // that colour's path.
                cm.myPath[i] = loop[(13 * c + i) % 52];
            }
            for (int j = 0; j < 6; j++)
            {
                // Lanes lie at z = 2 with x from 13c to 13c + 5, so no two colours' lanes share a
                // position and no enemy is ever found on one.
                cm.myPath[51 + j] = Spawn(names[c] + " Lane " + j, 13 * c + j, 2).transform;
            }
            for (int g = 0; g < 4; g++)
            {
                // Home spots lie at z = -2; Goti_Status records each piece's spot in Start, on the
                // first frame, as where a cut sends it back.
                cm.meriGotiya[g] = Spawn(names[c] + " " + (g + 1), 13 * c + g, -2);
                cm.meriGotiya[g].AddComponent<Collider>();
                cm.meriGotiya[g].AddComponent<Goti_Status>().cms = cm;
            }
            colours[c] = cm;
        }
        tm.colours = colours;

        // Only Blue gets an Enemy_AI; Turn_Manager reaches it only while Blue's CPU flag is set.
        Enemy_AI ai = colours[2].gameObject.AddComponent<Enemy_AI>();
        ai.tm = tm;
        ai.myPieces = new Goti_Status[4];
        // All twelve pieces of Green, Yellow and Red, in that order, whether or not those colours
        // play.
        ai.enemyPieces = new Goti_Status[12];
        ai.vicinityPath = new Transform[6];
        for (int g = 0; g < 4; g++)
        {
            ai.myPieces[g] = colours[2].meriGotiya[g].GetComponent<Goti_Status>();
            ai.enemyPieces[g] = colours[0].meriGotiya[g].GetComponent<Goti_Status>();
            ai.enemyPieces[4 + g] = colours[1].meriGotiya[g].GetComponent<Goti_Status>();
            ai.enemyPieces[8 + g] = colours[3].meriGotiya[g].GetComponent<Goti_Status>();
        }
        for (int i = 0; i < 6; i++)
        {
            ai.vicinityPath[i] = colours[2].myPath[1 + i];
        }
    }

    private static GameObject Spawn(string name, float x, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// True once any colour has lost; Turn_Manager makes the last colour not yet won lose, so this
    /// marks the end of a game.
    /// </summary>
    public bool GameOver
    {
        get
        {
            foreach (Color_Manager_Script cm in colours)
            {
                if (cm.haveLost)
                {
                    return true;
                }
            }
            return false;
        }
    }

    // `r` holds R and lets go, `1` to `4` clicks that piece of the colour on turn, `ad` is the ad button.
    public void Command(string command)
    {
        // R is held for HoldFrames frames, then released. The frame after the if chain is the one
        // where GetKeyUp(R) is true, since Input clears released keys at the end of each frame.
        if (command == "r")
        {
            Input.HoldKey(KeyCode.R);
            for (int f = 0; f < HoldFrames; f++)
            {
                Engine.Frame();
            }
            Input.ReleaseKey(KeyCode.R);
        }
        else if (command == "ad")
        {
            AdMob_Manager.Instance.ShowImageAd();
        }
        else if (command.Length == 1 && command[0] >= '1' && command[0] <= '4')
        {
            Vector3 p = colours[tm.baari].meriGotiya[command[0] - '1'].transform.position;
            Input.Click(new Vector3(p.x, p.z, 0));
        }
        Engine.Frame();
        Run();
    }

    // Frames until a human is to roll or to pick a piece, or the game is over: the CPU's turns play by themselves.
    public void Run()
    {
        // The 100000-frame cap lets Run return even if none of the three stop states is reached.
        for (int f = 0; f < 100000 && !tm.rollButton.activeSelf && !rm.gameObject.activeSelf && !GameOver; f++)
        {
            Engine.Frame();
        }
    }

    // What a renderer would show: each playing colour's pieces (home, square on its path, won; * may be clicked).
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Color_Manager_Script cm in colours)
        {
            if (cm.amIPlayin)
            {
                sb.Append(cm.myName + (cm.CPU ? " (CPU)" : "") + ":");
                foreach (GameObject gt in cm.meriGotiya)
                {
                    Goti_Status gs = gt.GetComponent<Goti_Status>();
                    // A piece in play shows its index on its own colour's path, not the loop
                    // square: Blue's 36 is Green's 10.
                    string place = gs.myState == Goti_Status.typeOfState.close ? "home" : gs.myState == Goti_Status.typeOfState.won ? "won" : gs.pathIndex.ToString();
                    sb.Append(" " + place + (gs.isShowing ? "*" : ""));
                }
                sb.AppendLine();
            }
        }
        // first stays null until a colour finishes, so the ranks line appears only after that.
        if (tm.first != null)
        {
            sb.AppendLine("Ranks: 1 " + tm.first + ", 2 " + tm.second + ", 3 " + tm.third + ", 4 " + tm.fourth);
        }
        if (GameOver)
        {
            sb.Append("Game over");
        }
        else if (rm.gameObject.activeSelf)
        {
            sb.Append(colours[tm.baari].myName + " rolled " + colours[tm.baari].diceInput + ": pick a piece (1-4)");
        }
        else
        {
            sb.Append(colours[tm.baari].myName + " to roll (r)");
        }
        return sb.ToString();
    }
}
