using System;
using UnityEngine;
using Xunit;

/// <summary>Tests that play a run: from the main menu's Play, on the first run's clear tutorial track.</summary>
public abstract class Runs : Fresh
{
    protected GameObject dink;

    protected void StartRun()
    {
        Play(4f);
        Do("tap PlayButton");
        host.Frames(0.5f);
        Assert.Equal(Scenes.Game, Engine.loadedLevelName);
        dink = GameObject.Find("Dink");
    }

    protected void WaitUntil(Func<bool> done, float seconds = 5f)
    {
        for (int i = 0; i < seconds * 30 && !done(); i++) host.Frames(Host.FrameTime);
        Assert.True(done());
    }

    /// <summary>Places one of the world's own prefabs through its pool, ahead of the hero on a lane.</summary>
    protected GameObject Place(GameObject prefab, int lane, float ahead, float height = 0f)
    {
        GameObject go = GameObjectPool.SpawnObject(prefab);
        go.transform.position = new Vector3(Scenes.Lanes[lane], height, dink.transform.position.z + ahead);
        return go;
    }

    protected static Environment World { get { return WorldDirector.instance.environments[WorldDirector.instance._currentEnvironmentIndex]; } }

    protected void PassWith(GameObject obstacle, string command)
    {
        WaitUntil(() => obstacle.transform.position.z - dink.transform.position.z < 3f);
        Do(command);
        WaitUntil(() => dink.transform.position.z > obstacle.transform.position.z + 1f);
    }

}
