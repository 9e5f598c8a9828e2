/*
 * On each frame with a left-button press, casts a ray from the main camera through the mouse point
 * and moves the piece it hits, but only if that piece's canBePlayed holds.
 */
using UnityEngine;

public class Raycast_Manager : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Goti_Status gs = hit.collider.GetComponent<Goti_Status>();
                if (gs != null && gs.canBePlayed)
                {
                    gs.PerformMovement();
                }
            }
        }
    }
}
