// A stand-in for the Unity engine, which can't run here: its static services, attributes, yield
// instructions and the ParticleSystem component, as ../shared/STANDIN.md describes them.
using System;
using System.Collections;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => EngineHost.isPlaying;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);

        /// <summary>
        /// The context is ignored. Unity uses it to select that object when the message is clicked
        /// in the console.
        /// </summary>
        public static void LogError(object message, Object context) => LogError(message);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        /// <summary>
        /// Width and height change at once and fullscreen is ignored, unlike Unity, where the
        /// switch takes effect when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class GUI
    {
        public static bool enabled { get; set; } = true;
    }

    public static class Time
    {
        internal static double s_Time, s_UnscaledTime;

        public static float timeScale { get; set; } = 1f;

        public static float time => (float)s_Time;

        public static float unscaledTime => (float)s_UnscaledTime;

        // The host's clock: in the stand-in the unscaled frame clock, so that runs repeat.
        public static float realtimeSinceStartup => (float)s_UnscaledTime;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

        public static float Round(float f) => MathF.Round(f);

        public static int FloorToInt(float f) => (int)MathF.Floor(f);

        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        // 0 to 1, both ends possible.
        public static float value => s_Random.Next(0x1000001) / (float)0x1000000;

        public static float Range(float min, float max) => min + value * (max - min);

        // max is excluded.
        public static int Range(int min, int max) => s_Random.Next(min, max);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // Waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        bool m_EmissionEnabled = true;
        MinMaxCurve m_Rate = 10f;

        public EmissionModule emission => new EmissionModule(this);

        // Reads and writes the system's own state.
        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }

            public MinMaxCurve rate { get => m_System.m_Rate; set => m_System.m_Rate = value; }
        }

        public struct MinMaxCurve
        {
            public float constantMax;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constantMax = constant };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The stand-in holds one scene and reads no scene data: the new scene starts empty but for
        // the objects marked by DontDestroyOnLoad.
        public static void LoadScene(string sceneName)
        {
            // Unloads at once, unlike Unity, where LoadScene takes effect in the next frame. The
            // name is ignored, so an unknown scene gives no error.
            foreach (GameObject gameObject in EngineHost.s_Objects.ToArray())
                if (gameObject.transform.parent == null && !gameObject.m_DontDestroyOnLoad)
                    Object.DestroyImmediate(gameObject);
        }
    }
}
