/*
 * Drives the example's scene through xUnit facts. Each fact rebuilds the scene with Example.Build,
 * then steps it with Example.Step or calls the scripts directly, and checks door, button,
 * position, episode and reward state. All facts share the static scene, agent list and keyboard,
 * so parallel runs are turned off for the assembly. World positions follow from the area at x 20:
 * Button1 at 17, Button2 at 12, Room2 centered at 10 and the exit at 7.
 */
using System;
using System.IO;
using System.Linq;
using Unity.MLAgents;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene and drives it with the keyboard and the example's step.
public class Tests
{
    static Button_logic Logic => UnityEngine.Object.FindFirstObjectByType<Button_logic>();
    static GameObject Button1 => Example.Find("Button1");
    static GameObject Door => Example.Find("Door");

    /// <summary>
    /// Gives up after 400 steps, about 40 units of walking at 0.1 a step, and the final assert
    /// fails the fact if the condition never held.
    /// </summary>
    static void WalkUntil(Func<bool> done, string keys = "w")
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            Example.Step(keys);
        }
        Assert.True(done());
    }

    [Fact]
    public void ButtonLogicOpensDoorWhilePressedAndIgnoresUnknownButtons()
    {
        Example.Build(false);
        // The first step runs each agent's OnEpisodeBegin, which the stub Agent calls only on its
        // first decision.
        Example.Step("");
        Logic.button_press(true, Button1);
        Example.Step("");
        Assert.False(Door.activeSelf);
        Logic.button_press(false, Button1);
        Example.Step("");
        Assert.True(Door.activeSelf);

        Logic.button_press(true, Door);
        Example.Step("");
        Assert.True(Door.activeSelf);
        Assert.False(Logic.is_button_pressed(Door));

        Logic.button_press(true, Button1);
        Logic.button_press(true, Example.Find("Button2"));
        Logic.reset();
        Assert.False(Logic.is_button_pressed(Button1) || Logic.is_button_pressed(Example.Find("Button2")));
    }

    [Fact]
    public void ButtonTriggerPressesWhilePlayerStandsOnIt()
    {
        Example.Build(false);
        var trigger = Button1.GetComponent<button_trigger>();
        WalkUntil(() => trigger.State);
        Assert.True(Logic.is_button_pressed(Button1));
        WalkUntil(() => !trigger.State);
        Assert.False(Logic.is_button_pressed(Button1));

        Example.Build(false);
        // The box keeps the tag Untagged, unlike the agents, which are tagged Player, so standing
        // on Button1 is expected not to press it.
        var box = new GameObject("Box");
        box.AddComponent<BoxCollider>();
        box.AddComponent<Rigidbody>();
        box.transform.position = Button1.transform.position;
        Example.Step("");
        Assert.False(Button1.GetComponent<button_trigger>().State);
        Assert.False(Logic.is_button_pressed(Button1));
    }

    [Fact]
    public void HeuristicKeysMoveTheAgents()
    {
        Example.Build(false);
        Example.Step("");
        var agent = Example.agents[0].transform;
        var start = agent.position;
        Example.Step("w");
        // moveSpeed 5 over a 0.02 s step gives 0.1, and both agents move because Keyboard.current
        // is one shared object.
        Assert.Equal(start.x - 0.1f, agent.position.x, 4);
        Assert.Equal(start.x - 0.1f, Example.agents[1].transform.position.x, 4);
        Assert.Equal(start.z, agent.position.z, 4);

        start = agent.position;
        Example.Step("wd");
        // With w and d held together the agent still moves 0.1 in all, so the test expects the
        // diagonal to be normalized.
        Assert.Equal(0.1f, (agent.position - start).magnitude, 4);
        Assert.True(agent.position.z > start.z);

        start = agent.position;
        Example.Step("ad");
        Assert.Equal(start.z + 0.1f, agent.position.z, 4);
    }

    [Fact]
    public void ExitEndsEveryEpisodeOnceAllAgentsStandInIt()
    {
        Example.Build(false);
        var log = new StringWriter();
        var console = Console.Out;
        // Debug.Log writes to the console here, so the episode lines are captured, and the finally
        // block restores the output even when a walk fails.
        Console.SetOut(log);
        try
        {
            WalkUntil(() => Example.agents.All(agent => agent.CompletedEpisodes == 1));
            WalkUntil(() => Example.agents.All(agent => agent.CompletedEpisodes == 2));
        }
        finally
        {
            Console.SetOut(console);
        }
        foreach (var agent in Example.agents)
        {
            Assert.Equal(20, agent.transform.position.x, 4);
            var ended = log.ToString().Split('\n').Where(line => line.StartsWith(agent.name + " ended")).ToList();
            Assert.Equal(2, ended.Count);
            Assert.All(ended, line => Assert.True(float.Parse(line.Split(' ').Last()) > 1000));
        }

        var trigger = Button1.GetComponent<button_trigger>();
        Logic.button_press(true, Button1);
        trigger.State = true;
        Example.agents[0].EndEpisode();
        Assert.False(Logic.is_button_pressed(Button1) || trigger.State);
    }

    [Fact]
    public void RewardManagerPaysTheSharedTiers()
    {
        Example.Build(false);
        var agent = Example.agents[0];
        var room2 = Example.Find("Room2").GetComponent<BoxCollider>().bounds;
        WalkUntil(() => Logic.is_button_pressed(Button1));
        var before = agent.GetCumulativeReward();
        Example.Step("w");
        Assert.Equal(0.5f, agent.GetCumulativeReward() - before, 4);
        Assert.Equal(agent.GetCumulativeReward(), Example.agents[1].GetCumulativeReward());

        // Room2's bounds span world x 5 to 15 and z -3 to 3, so the agents, at z -1 and 1, are
        // inside once their x is in range.
        WalkUntil(() => Example.agents.All(a => room2.Contains(a.transform.position)));
        before = agent.GetCumulativeReward();
        Example.Step("w");
        Assert.Equal(1.75f, agent.GetCumulativeReward() - before, 4);
    }

    [Fact]
    public void NonvisAgentsObserveWorldPositionAndEarnByDistance()
    {
        Example.Build(true);
        Example.Step("w");
        var agent = Example.agents[0];
        // Observations are collected before the action is applied, so they show the start position
        // (20, -1).
        Assert.Equal(new[] { 20f, -1f }, agent.observations.observations);
        // 50/√10 matches 50 over the distance from (20, -1) to Button1 at (17, 0), which is √(3² +
        // 1²).
        Assert.Equal(50 / MathF.Sqrt(10), agent.GetCumulativeReward(), 4);

        agent.transform.position = Button1.transform.position;
        var before = agent.GetCumulativeReward();
        Example.Step("");
        Assert.Equal(50f, agent.GetCumulativeReward() - before, 4);
    }
}
