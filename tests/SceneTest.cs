using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static, so tests run one at a time, each from a clean scene, and read
// the errors logged meanwhile.
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter m_Errors = new StringWriter();
    readonly TextWriter m_StandardError = Console.Error;

    protected SceneTest()
    {
        EngineHost.Reset();
        Console.SetError(m_Errors);
    }

    public void Dispose()
    {
        Console.SetError(m_StandardError);
    }

    protected static void RunFrames(int lCount, float lSeconds = 0.5f)
    {
        for (int i = 0; i < lCount; i++)
            EngineHost.RunFrame(lSeconds);
    }

    protected static IEnumerator Then(object lWait, Action lDone)
    {
        yield return lWait;
        lDone();
    }
}

// A game's behaviour that receives delayed calls and messages.
public class Receiver : MonoBehaviour
{
    public readonly List<int> calls = new List<int>();

    private void Hit(int lValue)
    {
        calls.Add(lValue);
    }
}
