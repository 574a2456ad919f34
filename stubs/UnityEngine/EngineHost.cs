// A stand-in for the Unity engine, which can't run here: the host's part. It holds the one scene,
// runs frames (the clocks, Update, coroutines, then the frame's Destroy calls) and knows whether
// it is in play mode, as ../shared/STANDIN.md describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Object> s_DestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        // False is edit mode: only behaviours whose class has [ExecuteInEditMode] wake and update.
        public static bool isPlaying = true;

        public static void RunFrame(float seconds)
        {
            Time.s_UnscaledTime += seconds;
            Time.s_Time += seconds * Time.timeScale;
            foreach (GameObject gameObject in s_Objects.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                        if (behaviour.enabled && Runs(behaviour))
                            Call(behaviour, "Update");
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
                coroutine.Step();
            s_Coroutines.RemoveAll(coroutine => coroutine.m_Done);
            Object[] destroyed = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (Object obj in destroyed)
                Object.DestroyImmediate(obj);
        }

        // Starts again from an empty scene in play mode, with the clocks at 0.
        public static void Reset()
        {
            foreach (GameObject gameObject in s_Objects.ToArray())
                Object.DestroyImmediate(gameObject);
            s_DestroyQueue.Clear();
            s_Coroutines.Clear();
            Time.s_Time = Time.s_UnscaledTime = 0;
            Time.timeScale = 1f;
            isPlaying = true;
            GUI.enabled = true;
        }

        // Fills an array field of serializable elements as a scene load would, private fields too:
        // each element is given by its field names and values.
        public static void FillArray(Object target, string field, params IDictionary<string, object>[] elements)
        {
            FieldInfo array = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type elementType = array.FieldType.GetElementType();
            Array values = Array.CreateInstance(elementType, elements.Length);
            for (int i = 0; i < elements.Length; i++)
            {
                object element = Activator.CreateInstance(elementType, true);
                foreach (KeyValuePair<string, object> pair in elements[i])
                    elementType.GetField(pair.Key).SetValue(element, pair.Value);
                values.SetValue(element, i);
            }
            array.SetValue(target, values);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.m_Awoken && Runs(behaviour))
            {
                behaviour.m_Awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            s_Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        static bool Runs(MonoBehaviour behaviour) => isPlaying || behaviour.GetType().IsDefined(typeof(ExecuteInEditMode), false);

        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        object m_Waiting;
        double m_WaitStart;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        // What the routine last yielded decides whether it goes on in this frame. As in Unity, a
        // routine ends when its behaviour is destroyed or its GameObject made inactive.
        internal void Step()
        {
            if (m_Owner == null || !m_Owner.gameObject.activeInHierarchy)
                m_Done = true;
            if (m_Done
                || (m_Waiting is WaitForSeconds wait && Time.s_Time - m_WaitStart < wait.m_Seconds)
                || (m_Waiting is IEnumerator inner && inner.MoveNext()))
                return;
            Advance();
        }

        internal void Advance()
        {
            if (m_Routine.MoveNext())
            {
                m_Waiting = m_Routine.Current;
                m_WaitStart = Time.s_Time;
            }
            else
                m_Done = true;
        }
    }
}
