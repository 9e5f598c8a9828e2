/*
 * On start, hides every arena object and then shows only the one at the shared Game_Manager's
 * arena index, resetting any index above 1 to 0 first.
 */
using UnityEngine;

public class Arena_Manager : MonoBehaviour
{
    public GameObject[] arenas;
    void Start()
    {
        foreach (GameObject arena in arenas)
        {
            arena.SetActive(false);
        }

        if(Game_Manager._gminstance.arenaIndex > 1)
        {
            Game_Manager._gminstance.arenaIndex = 0;
        }
        Debug.Log("========--->>"+ Game_Manager._gminstance.arenaIndex);
        arenas[Game_Manager._gminstance.arenaIndex].SetActive(true);
    }

   
}
