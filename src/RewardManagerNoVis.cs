/*
 * Each physics step gives every Agent in the scene a reward of 50 divided by its horizontal
 * distance to button1, where distances under 1 count as 1. The staged comparison below reads
 * room2Zone and both buttons through Button_logic.
 */
using System.Collections.Generic;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using UnityEngine;

public class RewardManagerNoVis : MonoBehaviour
{
    [SerializeField] private List<Agent> agents;
    [SerializeField] private BoxCollider room2Zone;
    [SerializeField] private Button_logic logic;
    [SerializeField] private GameObject button1;
    [SerializeField] private GameObject button2;

    private void Start()
    {
        // Collects every Agent subclass in the scene, so both agent types are included, and
        // replaces any inspector list.
        agents = new List<Agent>(FindObjectsByType<Agent>(FindObjectsSortMode.None));
    }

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
            if (room2Zone.bounds.Contains(agent.transform.position))
                agentsInRoom2++;
        }


        float completeReward = 0f;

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
            Vector3 agent_pos = agent.transform.position;
            Vector3 button1_pos = button1.transform.position;
            // Height is ignored. An agent at x 3, z 4 with button1 at the origin is 5 away and
            // gets 10 per step; inside 1 unit the floor caps the reward at 50 and keeps the
            // divisor from reaching zero.
            float distance = Mathf.Max(Vector2.Distance(new Vector2(agent_pos.x, agent_pos.z), new Vector2(button1_pos.x, button1_pos.z)), 1.0f);
            agent.AddReward(50 / distance);
        }
    }
}
