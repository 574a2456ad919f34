/*
 * Calls a named instance method by reflection on MonoBehaviours, including disabled ones.
 * SendMessageToAll targets one GameObject's components. BroadcastMessageToAll also covers
 * children, including inactive ones. BroadcastMessageUpwardsToAll sends to the object and then to
 * each ancestor. Behaviours that lack the method are skipped without a message.
 */
namespace MessengerExtensions
{
	using System;
	using System.Reflection;
	using UnityEngine;

	public static class MessengerThatIncludesInactiveElements
    {
        // InvokesIfExists is a helper function to avoid InvalidOperationException: Method 'GameEventMethodName' in open type 'MonoBehaviourInheritingClassName' does not have an implementation
        private static void InvokeIfExists(this object objectToCheck, string methodName, params object[] parameters)
        {
            Type type = objectToCheck.GetType();
            // Private methods declared in base classes are not found, and an overloaded name makes
            // GetMethod throw AmbiguousMatchException.
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (method != null)
            {
                // Parameters must match the method in count and type or Invoke throws, and
                // exceptions raised inside the method arrive wrapped in TargetInvocationException.
                method.Invoke(objectToCheck, parameters);
            }
        }

        // SendMessageToAll targets everything (including inactive MonoBehaviours)
        public static void SendMessageToAll(this GameObject gameobject, string methodName, params object[] parameters)
        {
            // GetComponents also returns disabled components, so their enabled state is never
            // checked.
            MonoBehaviour[] aBehaviours = gameobject.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in aBehaviours)
            {
                InvokeIfExists(behaviour, methodName, parameters);
            }
        }

        public static void SendMessageToAll(this Component component, string methodName, params object[] parameters)
        {
            SendMessageToAll(component.gameObject, methodName, parameters);
        }

        // BroadcastMessageToAll targets everything (including inactive MonoBehaviours)
        public static void BroadcastMessageToAll(this GameObject gameobject, string methodName, params object[] parameters)
        {
            // Passing true includes children on inactive GameObjects; the object's own components
            // are included too.
            MonoBehaviour[] aBehaviours = gameobject.GetComponentsInChildren<MonoBehaviour>(true);
            foreach (MonoBehaviour behaviour in aBehaviours)
            {
                InvokeIfExists(behaviour, methodName, parameters);
            }
        }

        public static void BroadcastMessageToAll(this Component component, string methodName, params object[] parameters)
        {
            BroadcastMessageToAll(component.gameObject, methodName, parameters);
        }

        // BroadcastMessageUpwardsToAll targets everything (including inactive MonoBehaviours)
        public static void BroadcastMessageUpwardsToAll(this GameObject gameobject, string methodName, params object[] parameters)
        {
            // Starts at the object itself and climbs to the root, so when a child and its parent
            // both have the method, the child runs first.
            for (Transform t = gameobject.transform; t != null; t = t.parent)
                SendMessageToAll(t.gameObject, methodName, parameters);
        }

        public static void BroadcastMessageUpwardsToAll(this Component component, string methodName, params object[] parameters)
        {
            BroadcastMessageUpwardsToAll(component.gameObject, methodName, parameters);
        }
    }
}
