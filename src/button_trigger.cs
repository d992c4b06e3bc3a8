/*
 * Reports Player-tagged colliders entering, staying in and leaving this trigger to the linked
 * Button_logic as this object's pressed flag, and mirrors the flag in State.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class button_trigger : MonoBehaviour
{
    [SerializeField] private Button_logic logic;


    public bool State;
    void Start()
    {
       
    }
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            logic.button_press(true, this.gameObject);
            State = true;
        }
    }
    /// <summary>
    /// Setting the flag again each step restores it after an environment reset clears it while a
    /// player is still standing here.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            logic.button_press(true, this.gameObject);
            State = true;
        }
    }
    void OnTriggerExit(Collider collision)
    {
        // Any one Player leaving clears the flag, even if another Player is still inside.
        if (collision.gameObject.CompareTag("Player"))
        {
            logic.button_press(false, this.gameObject);
            State = false;
        }
    }

    /// <summary>
    /// Clears only State; the Button_logic flag is reset separately.
    /// </summary>
    public void reset()
    {
        State = false;
    }
}
