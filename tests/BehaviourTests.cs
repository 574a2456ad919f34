using System.Collections.Generic;
using BrivaRo.DesignPatterns.ServiceLocators;
using BrivaRo.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BehaviourTests : SceneTest
{
    /// <summary>
    /// The expected values fit a linear map of the longer side over the shorter side, from 4:3 at 0
    /// to 16:9 at 1, clamped to that range: 1920/1200 = 1.6, and (1.6 − 4/3) / (16/9 − 4/3) = 0.6.
    /// 5:4 falls below the range and 2560/1080 above it. Portrait 1200x1920 gives the same value as
    /// 1920x1200.
    /// </summary>
    [Theory]
    [InlineData(1024, 768, 0f)]
    [InlineData(1920, 1080, 1f)]
    [InlineData(1920, 1200, 0.6f)]
    [InlineData(1200, 1920, 0.6f)]
    [InlineData(1280, 1024, 0f)]
    [InlineData(2560, 1080, 1f)]
    public void AspectControl_MapsScreenShapeOnAwake(int lWidth, int lHeight, float lExpected)
    {
        Screen.SetResolution(lWidth, lHeight, false);
        // The new GameObject is active, so AddComponent runs Awake at once, and AspectDelta is
        // already set when it returns.
        AspectControl lControl = new GameObject("Aspect").AddComponent<AspectControl>();
        Assert.Equal(lExpected, lControl.AspectDelta, 4);
    }

    [Fact]
    public void Singleton_KeepsFirstInstanceAndDestroysDuplicates()
    {
        AspectControl lFirst = new GameObject("First").AddComponent<AspectControl>();
        // The second Awake finds an Instance already set, so it logs the duplicate and queues its
        // own GameObject for destruction.
        AspectControl lSecond = new GameObject("Second").AddComponent<AspectControl>();
        Assert.Same(lFirst, AspectControl.Instance);
        Assert.Contains("Did not expect duplicate instances of AspectControl", m_Errors.ToString());
        // Destroy only queues, so the duplicate stays alive until the frame ends.
        Assert.True(lSecond.gameObject != null);
        EngineHost.RunFrame(0.5f);
        Assert.True(lSecond.gameObject == null);

        Object.Destroy(lFirst.gameObject);
        EngineHost.RunFrame(0.5f);
        // After the first instance is destroyed, Instance compares equal to null, so the next
        // Awake takes the slot again.
        AspectControl lThird = new GameObject("Third").AddComponent<AspectControl>();
        Assert.Same(lThird, AspectControl.Instance);
    }

    [Fact]
    public void Singleton_EditorInstanceFindsLiveOneInEditMode()
    {
        EngineHost.isPlaying = false;
        // With isPlaying false, EngineHost wakes only classes marked [ExecuteInEditMode]. Instance
        // is set in Awake, so it stays null, while EditorInstance still finds the live component.
        AspectControl lControl = new GameObject("Aspect").AddComponent<AspectControl>();
        Assert.True(AspectControl.Instance == null);
        Assert.Same(lControl, AspectControl.EditorInstance);
    }

    static Dictionary<string, object> Service(string lType, GameObject lService)
    {
        return new Dictionary<string, object> { ["type"] = lType, ["service"] = lService };
    }

    /// <summary>
    /// The locator starts inactive so that _services can be filled before its Awake runs, as a
    /// scene load does. Activating it afterwards sends that Awake.
    /// </summary>
    static ServiceLocator InactiveLocator(params Dictionary<string, object>[] lServices)
    {
        GameObject lObject = new GameObject("Locator");
        lObject.SetActive(false);
        ServiceLocator lLocator = lObject.AddComponent<ServiceLocator>();
        EngineHost.FillArray(lLocator, "_services", lServices);
        return lLocator;
    }

    [Fact]
    public void ServiceLocator_FindsListedServicesAndTheirBaseTypes()
    {
        GameObject lServices = new GameObject("Services");
        AspectControl lAspect = lServices.AddComponent<AspectControl>();
        ServiceLocator lLocator = InactiveLocator(Service("AspectControl", lServices));
        lLocator.gameObject.SetActive(true);

        Assert.Same(lLocator, ServiceLocator.Instance);
        Assert.Same(lAspect, ServiceLocator.Instance.GetService<AspectControl>());
        // A lookup by a base type of the registered type still returns the same component.
        Assert.Same(lAspect, lLocator.GetService<SingletonMonoBehaviour<AspectControl>>());

        ParticleSystem lParticles = new GameObject("Particles").AddComponent<ParticleSystem>();
        lLocator.Add(typeof(ParticleSystem), lParticles.gameObject);
        Assert.Same(lParticles, lLocator.GetService<ParticleSystem>());
    }

    [Fact]
    public void ServiceLocator_LogsAndGivesNullForUnregisteredOrNonGameObjectServices()
    {
        ServiceLocator lLocator = new GameObject("Locator").AddComponent<ServiceLocator>();
        Assert.Null(lLocator.GetService<AspectControl>());
        Assert.Contains("The requested service AspectControl is not registered", m_Errors.ToString());

        // Add takes any object as the service. When that object is not a GameObject, GetService
        // gives null and logs an error instead of throwing.
        lLocator.Add(typeof(ParticleSystem), "not a GameObject");
        Assert.Null(lLocator.GetService<ParticleSystem>());
        Assert.Contains("The component UnityEngine.ParticleSystem does not exist on the GameObject", m_Errors.ToString());
    }

    [Fact]
    public void ServiceLocator_InEditModeAwakesOnDemand()
    {
        EngineHost.isPlaying = false;
        GameObject lServices = new GameObject("Services");
        AspectControl lAspect = lServices.AddComponent<AspectControl>();
        // The locator is never activated here, yet GetService still returns the component, so in
        // edit mode the lookup does not depend on Awake having run.
        ServiceLocator lLocator = InactiveLocator(Service("AspectControl", lServices));
        Assert.Same(lAspect, lLocator.GetService<AspectControl>());
    }

    [Fact]
    public void DontDestoryOnLoad_KeepsItsObjectThroughSceneLoad()
    {
        GameObject lKept = new GameObject("Kept");
        lKept.AddComponent<DontDestoryOnLoad>();
        GameObject lOther = new GameObject("Other");
        // LoadScene destroys every unflagged root immediately, so both results can be checked
        // without running a frame.
        SceneManager.LoadScene("Next");
        Assert.True(lKept != null);
        Assert.True(lOther == null);
    }
}
