/*
 * Tests the InvokeFF, InvokeFrameFF and CancelInvokeFF extensions and the custom wait
 * instructions. Each test drives time with EngineHost.RunFrame and reads what reached the Receiver
 * through its calls list. Some checks set Time.timeScale to separate the scaled clock from the
 * unscaled one.
 */
using BrivaRo.Utils;
using UnityEngine;
using Xunit;

public class CoroutineTests : SceneTest
{
    readonly Receiver m_Receiver;

    /// <summary>
    /// xUnit creates the class anew for each test, so every test gets a fresh Receiver in a fresh
    /// scene.
    /// </summary>
    public CoroutineTests()
    {
        m_Receiver = new GameObject("Receiver").AddComponent<Receiver>();
    }

    [Fact]
    public void InvokeFF_CallsPrivateMethodAfterScaledDelay()
    {
        m_Receiver.InvokeFF("Hit", 1f, 7);
        Assert.True(m_Receiver.CheckInvokeFF("Hit"));
        // With timeScale 1, the scaled clock reaches 0.5 here, which is short of the 1 second
        // delay. The second frame brings it to 1.0, so the call fires then.
        EngineHost.RunFrame(0.5f);
        Assert.Empty(m_Receiver.calls);
        EngineHost.RunFrame(0.5f);
        Assert.Equal(new[] { 7 }, m_Receiver.calls);
        Assert.False(m_Receiver.CheckInvokeFF("Hit"));

        // A zero delay calls the method before InvokeFF returns, without waiting for a frame.
        m_Receiver.InvokeFF("Hit", 0f, 8);
        Assert.Equal(new[] { 7, 8 }, m_Receiver.calls);
        Assert.False(m_Receiver.CheckInvokeFF("Hit"));

        // A behaviour destroyed before its call fires leaves no pending call behind.
        m_Receiver.InvokeFF("Hit", 1f, 9);
        // The pending routine ends in the first Step after the owner is gone, so CheckInvokeFF no
        // longer reports it.
        Object.Destroy(m_Receiver.gameObject);
        RunFrames(3);
        Assert.False(m_Receiver.CheckInvokeFF("Hit"));
    }

    [Fact]
    public void InvokeFrameFF_CallsAfterFrames()
    {
        // The count is in frames: nothing arrives after the first frame, and the call arrives on
        // the second.
        m_Receiver.InvokeFrameFF("Hit", 2, 3);
        EngineHost.RunFrame(0.5f);
        Assert.Empty(m_Receiver.calls);
        EngineHost.RunFrame(0.5f);
        Assert.Equal(new[] { 3 }, m_Receiver.calls);
    }

    [Fact]
    public void CancelInvokeFF_StopsPendingCall()
    {
        m_Receiver.InvokeFF("Hit", 1f, 1);
        m_Receiver.CancelInvokeFF("Hit");
        Assert.False(m_Receiver.CheckInvokeFF("Hit"));
        RunFrames(3);
        Assert.Empty(m_Receiver.calls);

        // Cancelling by name also stops a call that another behaviour started.
        Receiver lOther = new GameObject("Other").AddComponent<Receiver>();
        lOther.InvokeFF("Hit", 1f, 2);
        // This cancel is made on m_Receiver but still stops the call that lOther started, so
        // cancelling goes by method name across behaviours.
        m_Receiver.CancelInvokeFF("Hit");
        RunFrames(3);
        Assert.Empty(lOther.calls);
    }

    [Fact]
    public void InvokeFF_LogsMissingMethodAndNullBehaviour()
    {
        m_Receiver.InvokeFF("Missing", 0f);
        Assert.Contains("Invoke could not find method:Missing in type:Receiver", m_Errors.ToString());

        MonoBehaviour lNone = null;
        // These are extension methods, so they can be called on a null reference. They log an
        // error instead of throwing.
        lNone.InvokeFF("Hit", 1f);
        lNone.InvokeFrameFF("Hit", 1);
        Assert.Contains("Could not invoke Hit because behaviour is null", m_Errors.ToString());

        m_Receiver.InvokeFF("Hit", 1f, 5);
        // The failed cancel on null leaves m_Receiver's own pending call in place, and that call
        // still fires.
        lNone.CancelInvokeFF("Hit");
        Assert.Contains("Could not cancel invoke Hit because behaviour is null", m_Errors.ToString());
        RunFrames(2);
        Assert.Equal(new[] { 5 }, m_Receiver.calls);
    }

    [Fact]
    public void WaitForConditionalTimeout_GoesOnWhenConditionTurnsTrue()
    {
        bool lReady = false, lDone = false;
        // Then is given a callback that runs once the wait instruction stops waiting.
        m_Receiver.StartCoroutine(Then(new WaitForConditionalTimeout(10f, false, () => lReady), () => lDone = true));
        EngineHost.RunFrame(0.5f);
        Assert.False(lDone);
        lReady = true;
        EngineHost.RunFrame(0.5f);
        Assert.True(lDone);
    }

    [Fact]
    public void Waits_TimeOutOnTheirOwnClock()
    {
        bool lScaled = false, lUnscaled = false, lTimeout = false, lSeconds = false;
        // At timeScale 0 the scaled clock does not move, but the unscaled clock still advances 0.5
        // per frame. The unscaled waits therefore end on the second frame, when that clock reaches
        // 1.0, while the scaled one never times out.
        Time.timeScale = 0f;
        m_Receiver.StartCoroutine(Then(new WaitForConditionalTimeout(1f, false, () => false), () => lScaled = true));
        m_Receiver.StartCoroutine(Then(new WaitForConditionalTimeout(1f, true, () => false), () => lUnscaled = true));
        m_Receiver.StartCoroutine(Then(new WaitForUnscaledSeconds(1f), () => lSeconds = true));
        EngineHost.RunFrame(0.5f);
        Assert.False(lUnscaled || lSeconds);
        EngineHost.RunFrame(0.5f);
        Assert.True(lUnscaled && lSeconds);
        Assert.False(lScaled);

        Time.timeScale = 1f;
        // With timeScale restored to 1, the same scaled wait with a false condition ends by timing
        // out.
        m_Receiver.StartCoroutine(Then(new WaitForConditionalTimeout(1f, false, () => false), () => lTimeout = true));
        RunFrames(2);
        Assert.True(lTimeout);
    }
}
