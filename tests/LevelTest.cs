using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's level, freshly built, after its first frame.
/// </summary>
public abstract class LevelTest
{
    /// <summary>
    /// Reads the welcome sign, which clears the crate, goes through room 1 to reach the old period,
    /// then reads the elder, the blank sign and the old-period sign, ending on (3,3).
    /// </summary>
    protected const string CompleteRoom0 = "D E E D D D A W E E A E E W E E";

    protected LevelTest()
    {
        Level.Build();
        Engine.Frame();
    }

    protected static Global G
    {
        get { return Global.Instance; }
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    protected static InteractSign Sign(string name)
    {
        return Array.Find(GameObject.FindGameObjectsWithTag("Sign"), sign => sign.name == name).GetComponent<InteractSign>();
    }

    protected static List<Transform> Children(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in parent)
        {
            children.Add(child);
        }
        return children;
    }
}
