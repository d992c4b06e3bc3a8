// Stand-in for Unity ML-Agents (Unity.MLAgents): a working replacement of the members these scripts
// call. The Python trainer is not rebuilt, so every decision comes from Heuristic, and what a trainer
// would receive at an episode's end is logged instead.
using System.Collections.Generic;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
using UnityEngine;

namespace Unity.MLAgents.Actuators
{
    public struct ActionSegment<T>
    {
        readonly T[] array;

        public ActionSegment(T[] array)
        {
            this.array = array;
        }

        public T this[int index]
        {
            get => array[index];
            set => array[index] = value;
        }
    }

    public struct ActionBuffers
    {
        public ActionBuffers(float[] continuousActions)
        {
            ContinuousActions = new ActionSegment<float>(continuousActions);
        }

        public ActionSegment<float> ContinuousActions { get; }
    }
}

namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        public readonly List<float> observations = new List<float>();

        public void AddObservation(float observation) => observations.Add(observation);
    }
}

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        float stepReward, cumulativeReward;
        bool episodeBegun;
        public int CompletedEpisodes;
        // What the last decision observed, for the host to read.
        public VectorSensor observations;

        public virtual void OnEpisodeBegin()
        {
        }

        public virtual void OnActionReceived(ActionBuffers actions)
        {
        }

        public virtual void CollectObservations(VectorSensor sensor)
        {
        }

        public virtual void Heuristic(in ActionBuffers actionsOut)
        {
        }

        public void AddReward(float increment)
        {
            stepReward += increment;
            cumulativeReward += increment;
        }

        public void SetReward(float reward)
        {
            cumulativeReward += reward - stepReward;
            stepReward = reward;
        }

        public float GetCumulativeReward() => cumulativeReward;

        public void EndEpisode()
        {
            CompletedEpisodes++;
            Debug.Log(name + " ended episode " + CompletedEpisodes + " with reward " + cumulativeReward);
            stepReward = cumulativeReward = 0;
            OnEpisodeBegin();
        }

        // One decision: two continuous actions, these agents' action size.
        public void RequestDecision()
        {
            if (!episodeBegun)
            {
                episodeBegun = true;
                OnEpisodeBegin();
            }
            stepReward = 0;
            observations = new VectorSensor();
            CollectObservations(observations);
            var actions = new ActionBuffers(new float[2]);
            Heuristic(actions);
            OnActionReceived(actions);
        }
    }
}
