/*
 * Animates and resolves the die and its pointer arrow. RollDice spins the die by diceRollSpeed
 * degrees on all three axes in one random direction and hides the arrow. StopDice disables the
 * roll button through Turn_Manager, picks a value from 1 to 6 into dInp for other scripts to read,
 * and snaps the die to a fixed rotation for that value. Holding R rolls and releasing R stops.
 * EnableArrow restarts the arrow's bobbing.
 */
using UnityEngine;
using UnityEngine.UI;
public class Dice_Script : MonoBehaviour
{
    Transform thisTransform;
    public float diceRollSpeed = 10f;
    public int dInp;
    public Turn_Manager tm;
    public Renderer diceR;
    public Image diceArrow;
    public float arrowMovementRange = 10f;
    public float arrowMovementSpeed = 10f;

    private bool startArrowAnim;
    private Vector3 initArrow;

    void Start()
    {
        thisTransform = transform;
        diceArrow.gameObject.SetActive(true);
        // The arrow's starting position is the fixed base that the bobbing offset is added to.
        initArrow = diceArrow.transform.position;
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.R))
        {
            RollDice();
        }

        if(Input.GetKeyUp(KeyCode.R))
        {
            StopDice();
        }
        if (startArrowAnim)
        {
            // PingPong moves between 0 and arrowMovementRange and back, so the arrow bobs upward
            // from its start. With speed 10 and range 10, one sweep up takes one second.
            float randomVal = Mathf.PingPong(Time.time * arrowMovementSpeed, arrowMovementRange);
            diceArrow.transform.position = new Vector3(initArrow.x, initArrow.y+randomVal, initArrow.z);
        }
    }

    public void RollDice()
    {
        // With int arguments the upper bound is excluded, so the result is 0 or 1. It is then
        // mapped to -1 or 1, which picks the spin direction at random on every call.
        float num = Random.Range(0, 2);
        if (num == 0)
        {
            num = -1;
        }
        else if (num == 1)
        {
            num = 1;
        }
        thisTransform.Rotate(1 * diceRollSpeed * num, 1 * diceRollSpeed * num, 1 * diceRollSpeed * num);
        DisableArrow();
    }

    public void StopDice()
    {
        tm.DeactivateButton();
        // The upper bound 7 is excluded, so dt is 1 to 6.
        int dt = Random.Range(1, 7);
        dInp = dt;
        // Each value maps to one fixed rotation of the die model, and no spin from rolling carries
        // over.
        if (dt == 2)
        {
            thisTransform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else if (dt == 6)
        {
            thisTransform.localEulerAngles = new Vector3(0, 0, -90);
        }
        else if (dt == 5)
        {
            thisTransform.localEulerAngles = new Vector3(90, 0, 0);
        }
        else if (dt == 3)
        {
            thisTransform.localEulerAngles = new Vector3(-90, 0, 0);
        }
        else if (dt == 4)
        {
            thisTransform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else if (dt == 1)
        {
            thisTransform.localEulerAngles = new Vector3(-180, 0, 0);
        }

        
    }

    public void EnableArrow()
    {
        diceArrow.gameObject.SetActive(true);
        startArrowAnim = true;
    }

    public void DisableArrow()
    {
        diceArrow.gameObject.SetActive(false);
        startArrowAnim = false;
    }
}
