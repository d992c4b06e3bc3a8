/*
 * Clears the flags of every listed Button_logic and the State of every listed button_trigger, then
 * refills the Exit's player list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enviroment_reset : MonoBehaviour
{
    [SerializeField] private List<Button_logic> logic = new List<Button_logic>();
    [SerializeField] private List<button_trigger> buttons = new List<button_trigger>();
    [SerializeField] private Exit exit;

    public void ResetEnvironment()
    {
        logic.ForEach(button_logic => button_logic.reset());
        buttons.ForEach(button => button.reset());
        exit.reset();
    }

}
