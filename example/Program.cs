// Plays the engine's part in starting the scripts: sets the screen size (width and height from
// the arguments, 1920 1080 without them), loads the one GameObject that the scene holds, runs
// frames, asks the service locator for AspectControl and loads another scene.
using System;
using System.Collections.Generic;
using BrivaRo.DesignPatterns.ServiceLocators;
using BrivaRo.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

int lWidth = args.Length > 1 ? int.Parse(args[0]) : 1920;
int lHeight = args.Length > 1 ? int.Parse(args[1]) : 1080;
Screen.SetResolution(lWidth, lHeight, false);

// As a scene load does, the serialized fields are filled before any Awake runs.
GameObject lMain = new GameObject("Main");
lMain.SetActive(false);
AspectControl lAspect = lMain.AddComponent<AspectControl>();
ServiceLocator lLocator = lMain.AddComponent<ServiceLocator>();
lMain.AddComponent<DontDestoryOnLoad>();
EngineHost.FillArray(lLocator, "_services", new Dictionary<string, object> { ["type"] = "AspectControl", ["service"] = lMain });
lMain.SetActive(true);

for (int i = 0; i < 3; i++)
    EngineHost.RunFrame(1f / 60f);
AspectControl lFound = ServiceLocator.Instance.GetService<AspectControl>();
SceneManager.LoadScene("Next");
EngineHost.RunFrame(1f / 60f);

Console.WriteLine("Screen: " + Screen.width + "x" + Screen.height);
Console.WriteLine("AspectDelta: " + lAspect.AspectDelta.ToString("0.###"));
Console.WriteLine("GetService<AspectControl>(): " + (lFound == null ? "null" : lFound.ToString()));
Console.WriteLine("Survived the scene load: " + (lMain != null));
