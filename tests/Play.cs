// Drives the example's scenes the way the example does: load, send, keys, frames.
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        Scenes.Register();
        Random.InitState(7);
    }

    protected static void Load(string scene) => Host.Load(scene);
    protected static void Send(string path, string method, object arg = null) =>
        Assert.NotEqual(0, Commands.Send(path, method, arg?.ToString()));
    protected static void Run(int frames) => Host.Step(frames);
    protected static GameObject Find(string path) => Host.Find(path);
    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();
    protected static List<GameObject> ChildrenOf(string path) =>
        Host.SceneObjects().FindAll(go => go.transform.parent == Find(path).transform);
}

public abstract class BattlePlay : Play
{
    protected const string Characters = "GameController/Characters";
    protected const string Selector = "GameController/Maps/MapSelector";

    protected static string Fighter(int prefab) => $"{Characters}/Fighter{prefab}(Clone)";

    /// <summary>
    /// The battle as a player starts it: a map, your fighter, the enemy the stage asks for, Start.
    /// A quiet enemy is taken off the computer's hands before its first frame.
    /// </summary>
    protected static void StartBattle(int you = 0, int enemy = 1, bool quietEnemy = false)
    {
        Load("OneOnOneDeathBattle");
        Send(Selector, "AddMap", 0);
        Send(Characters, "AddCharacter", you);
        Run(1);
        Send(Characters, "AddCharacter", enemy);
        if (quietEnemy) Get<Control>(Fighter(enemy)).PlayMode = 0;
        Send("Stage", "Resume");
        Run(1);
    }

    protected static void Place(string path, float x, float y) => Find(path).transform.position = new Vector3(x, y, 0);
}
