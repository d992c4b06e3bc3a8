/*
 * Keeps one pressed flag per listed button and shows the door only while no flag is set. Each
 * physics step resizes the flag list to match the button list and then sets the door. Button
 * triggers write flags through button_press, reward code reads them through is_button_pressed, and
 * reset clears them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Button_logic : MonoBehaviour
{
    [SerializeField] private List<GameObject> button = new List<GameObject>();
    [SerializeField] private List<bool> pressed_state = new List<bool>();
    [SerializeField] private GameObject door;


    void Start()
    {
        door.SetActive(true);

    }

    private void FixedUpdate()
    {
        // A length mismatch rebuilds the list as all false and drops any existing flags, so each
        // IndexOf result from button has a matching slot.
        if (button.Count != pressed_state.Count)
        {
            pressed_state = Enumerable.Repeat(false, button.Count).ToList();
        }
        if (pressed_state.Contains(true))
        {
            door.SetActive(false);
        }
        else
        {
            door.SetActive(true);
        }

    }
    /// <summary>
    /// The button's position in button picks its flag; an object not in the list only logs a
    /// warning.
    /// </summary>
    public void button_press(bool pressed, GameObject pressed_button)
    {
        int index = button.IndexOf(pressed_button);

        if (index >= 0)
        {
            pressed_state[index] = pressed;
        }
        else
        {
            Debug.LogWarning("Button not found in list: " + pressed_button.name);
        }
    }
    public bool is_button_pressed(GameObject pressed_button)
    {
        // Resynced here too, so a read made before the first FixedUpdate still has a slot for
        // every button.
        if (button.Count != pressed_state.Count)
        {
            pressed_state = Enumerable.Repeat(false, button.Count).ToList();
        }
        int index = button.IndexOf(pressed_button);

        if (index >= 0)
        {
            return pressed_state[index];
        }
        else
        {
            Debug.LogWarning("Button not found in list: " + pressed_button.name);
            return false;
        }
    }

    public void reset()
    {
        pressed_state = Enumerable.Repeat(false, button.Count).ToList();
    }
}
