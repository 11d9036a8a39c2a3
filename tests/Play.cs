// Drives the example's scenes the way the example does: load, send, keys, frames.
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
}
