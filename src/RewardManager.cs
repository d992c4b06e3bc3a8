/*
 * Each physics step adds the same staged reward to every MyAgent in the scene. The stage is picked
 * in priority order: all agents in room2Zone gives 1.75, button2 pressed gives 1.5, any agent in
 * the zone gives 1.0, button1 pressed gives 0.5, and otherwise the reward is 0. The per-step
 * reward of -0.000 adds nothing.
 */
using System.Collections.Generic;
using Unity.MLAgents;
using UnityEngine;

public class RewardManager : MonoBehaviour
{


    private void Start()
    {
        // Replaces any list set in the inspector with the scene's MyAgent instances.
        agents = new List<MyAgent>(FindObjectsByType<MyAgent>(FindObjectsSortMode.None));
    }
    [SerializeField] private List<MyAgent> agents;
    [SerializeField] private BoxCollider room2Zone;
    [SerializeField] private Button_logic logic;
    [SerializeField] private GameObject button1;
    [SerializeField] private GameObject button2;
    void FixedUpdate()
    {

        float stepReward = -0.000f;
        foreach (var agent in agents)
        {
            agent.AddReward(stepReward);
        }


        int agentsInRoom2 = 0;
        foreach (var agent in agents)
        {
            // bounds is the collider's world-space axis-aligned box, tested against each agent's
            // pivot position.
            if (room2Zone.bounds.Contains(agent.transform.position))
                agentsInRoom2++;
        }


        float completeReward = 0f;

        // Example: two agents with one in the zone and button2 pressed get 1.5, because button2 is
        // checked before a partial zone count.
        if (agentsInRoom2 == agents.Count)
        {
            completeReward = 1.75f;
        }
        else if (logic.is_button_pressed(button2))
        {
            completeReward = 1.50f;
        }
        else if (agentsInRoom2 > 0)
        {
            completeReward = 1.0f;
        }
        else if (logic.is_button_pressed(button1))
        {
            completeReward = 0.5f;
        }

        foreach (var agent in agents)
        {
            agent.AddReward(completeReward);
        }

    }
}
