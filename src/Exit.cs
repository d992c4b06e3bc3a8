/*
 * Counts registered players standing in this trigger, and while every one of them is inside, gives
 * each a reward of 1000 and ends its episode. Start and reset fill Players with the GameObject of
 * each MyAgent in the scene. Only enter and exit events change the count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Exit : MonoBehaviour
{
    [SerializeField] private List<GameObject> Players = new List<GameObject>();
    private int PlayerCounter;
    public void Start()
    { 
        foreach (var agent in FindObjectsByType<MyAgent>(FindObjectsSortMode.None))
        {
            Players.Add(agent.gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (Players.Contains(other.gameObject))
        {
            PlayerCounter++;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (Players.Contains(other.gameObject))
        {
            PlayerCounter--;
        }
    }
    public void FixedUpdate()
    {
        // An empty Players list also passes this check, but the loop then has nothing to reward.
        if (PlayerCounter == Players.Count)
        {
            // This loop runs over a copy because EndEpisode starts the next episode, and that
            // reset calls reset here, which clears Players while the loop is still running.
            foreach (var agentObj in new List<GameObject>(Players))
            {
                var agent = agentObj.GetComponent<MyAgent>();
                agent.SetReward(1000.0f);
                agent.EndEpisode();
            }
        }
    }

    /// <summary>
    /// Rebuilds Players; the count follows the trigger's own enter and exit events.
    /// </summary>
    public void reset()
    {
        Players.Clear();
        foreach (var agent in FindObjectsByType<MyAgent>(FindObjectsSortMode.None))
        {
            Players.Add(agent.gameObject);
        }

    }
}
