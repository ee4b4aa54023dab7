using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh, with saved settings of its own, and plays it with the example's commands.</summary>
public abstract class Game
{
    protected readonly StringWriter output = new StringWriter();

    protected Game()
    {
        System.Console.SetOut(output);
        Engine.prefsFile = Path.GetTempFileName();
        Program.Load();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    protected static GameObject Obj(string name) => Engine.Any(name);
    protected static guimanager Gui => guimanager.instanse;
    protected static LevelManager Level => Object.FindObjectOfType<LevelManager>();
    protected static ThidPersonExampleController Eagle => Object.FindObjectOfType<ThidPersonExampleController>();

    /// <summary>The owners of the minimap's markers.</summary>
    protected static string Markers()
    {
        Transform map = Obj("minimap").transform;
        return string.Join(" ", Enumerable.Range(0, map.childCount).Select(i => map.GetChild(i).gameObject.name.Replace(" marker", "")));
    }

    protected static void PlayLevel(int level) => Do("wait 2.1", "call GUI Play " + level, "wait 1.5");

    /// <summary>Comes up to the animal, then strikes three times.</summary>
    protected static void Hunt(string animal)
    {
        for (int strike = 0; strike < 3; strike++)
        {
            Eagle.transform.position = Obj(animal).transform.position + new Vector3(1, 0, 0);
            Do("wait 0.1", "call eagle Attack", "wait 1");
        }
    }

    /// <summary>In the nest, on the ground, eats for the given seconds.</summary>
    protected static void Eat(float seconds)
    {
        Eagle.transform.position = Vector3.zero;
        Do("send Nest OnTriggerEnter eagle", "call eagle eatyes", "wait " + seconds);
    }
}
