// The host's part, which Unity would play: builds one training area in code (no scene files), sets the
// scripts' serialized fields as a scene does, and steps it as Unity's fixed step does. Each line of
// standard input holds the keys (w a s d) held for one step. `nonvis` builds the non-visual variant.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity.MLAgents;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Example
{
    public static List<Agent> agents;
    static int step;

    public static void Main(string[] args)
    {
        bool nonvis = args.Contains("nonvis");
        Build(nonvis);
        string keys;
        while ((keys = Console.ReadLine()) != null)
        {
            Step(keys);
            var line = "step " + step + ", door " + (Find("Door").activeSelf ? "closed" : "open");
            foreach (var agent in agents)
            {
                var position = agent.transform.position;
                line += ", " + agent.name + " x " + position.x + " z " + position.z + " reward " + agent.GetCumulativeReward();
                if (nonvis)
                {
                    line += " observations " + string.Join(" ", agent.observations.observations);
                }
            }
            Console.WriteLine(line);
        }
    }

    public static GameObject Find(string name) => GameObject.scene.First(o => o.name == name);

    // A new scene: the area "TrainingArea" at world (20, 0, 0), its parts placed along x.
    public static void Build(bool nonvis)
    {
        GameObject.NewScene();
        step = 0;
        var area = new GameObject("TrainingArea");
        area.transform.position = new Vector3(20, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            var body = Place("Agent" + i, 0, 1, false, area);
            body.tag = "Player";
            body.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
            body.AddComponent<Rigidbody>();
            Agent agent = nonvis ? body.AddComponent<MyAgent_nonvis>() : body.AddComponent<MyAgent>();
            Set(agent, "moveSpeed", 5f);
            Set(agent, "Start_position", new Vector3(0, 0, 2 * i - 1));
        }
        var button1 = Place("Button1", -3, 1, true, area);
        var door = Place("Door", -5, 1, false, area);
        var button2 = Place("Button2", -8, 1, true, area);
        var room2 = Place("Room2", -10, 10, true, area);
        var exit = Place("Exit", -13, 2, true, area);

        var manager = new GameObject("Manager");
        var logic = manager.AddComponent<Button_logic>();
        Set(logic, "button", new List<GameObject> { button1, button2 });
        Set(logic, "door", door);
        var triggers = new List<button_trigger> { button1.AddComponent<button_trigger>(), button2.AddComponent<button_trigger>() };
        triggers.ForEach(trigger => Set(trigger, "logic", logic));
        var reset = manager.AddComponent<Enviroment_reset>();
        Set(reset, "logic", new List<Button_logic> { logic });
        Set(reset, "buttons", triggers);
        Set(reset, "exit", exit.AddComponent<Exit>());
        MonoBehaviour rewards = nonvis ? manager.AddComponent<RewardManagerNoVis>() : manager.AddComponent<RewardManager>();
        Set(rewards, "room2Zone", room2.GetComponent<BoxCollider>());
        Set(rewards, "logic", logic);
        Set(rewards, "button1", button1);
        Set(rewards, "button2", button2);

        GameObject.scene.ForEach(o => o.SendMessage("Start"));
        agents = UnityEngine.Object.FindObjectsByType<Agent>(FindObjectsSortMode.None).ToList();
    }

    // One fixed step: the agents' decisions (ML-Agents steps first), FixedUpdate, then physics.
    public static void Step(string keys)
    {
        var keyboard = Keyboard.current;
        keyboard.wKey.isPressed = keys.Contains('w');
        keyboard.aKey.isPressed = keys.Contains('a');
        keyboard.sKey.isPressed = keys.Contains('s');
        keyboard.dKey.isPressed = keys.Contains('d');
        agents.ForEach(agent => agent.RequestDecision());
        GameObject.scene.ForEach(o => o.SendMessage("FixedUpdate"));
        Physics.Simulate(0.02f);
        step++;
    }

    // An object of the area with a BoxCollider `width` long in x and 6 deep in z.
    static GameObject Place(string name, float x, float width, bool isTrigger, GameObject area)
    {
        var part = new GameObject(name);
        part.transform.parent = area.transform;
        part.transform.localPosition = new Vector3(x, 0, 0);
        var collider = part.AddComponent<BoxCollider>();
        collider.size = new Vector3(width, 1, 6);
        collider.isTrigger = isTrigger;
        return part;
    }

    // Sets a [SerializeField] field, as a scene does when it loads.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
