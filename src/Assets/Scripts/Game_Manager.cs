/*
 * Keeps match settings that survive scene loads: player count, arena index, and sound and splash
 * flags. The first instance to start becomes the shared _gminstance, and later duplicates destroy
 * their own object. On start the arena index is drawn at random as 0 or 1, and ChangeArena cycles
 * it 0, 1, 0.
 */
using UnityEngine;

public class Game_Manager : MonoBehaviour
{
    private static Game_Manager gmInstance;
    
    [SerializeField]
    private int noOfPlayers = 2;
    public int arenaIndex;
    public bool isSoundOn = true;
    public bool hasSplashShown = false;
    public static Game_Manager _gminstance
    {
        get
        {
            return gmInstance;
        }
    }


    void Start()
    {
        if(gmInstance != null && gmInstance != this)
        {
            Destroy(this.gameObject);
        }else
        {
            gmInstance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        // The int overload excludes 2, so the index is 0 or 1.
        arenaIndex = Random.Range(0, 2);
    }
    void Update()
    {
        // Each frame, any index above 1 is reset to 0, e.g. 2 or 5 becomes 0.
        if (arenaIndex>1)
        {
            arenaIndex = 0;
        }
    }
    public void SetPlayers(int i)
    {
        noOfPlayers = i;
        Debug.Log("Game Started for " + i + " players.");
    }

    public int GetPlayers()
    {
        return noOfPlayers;
    }

    public void ChangeArena()
    {
        arenaIndex++;
        if(arenaIndex>1)
        {
            arenaIndex = 0;
        }
    }
}
