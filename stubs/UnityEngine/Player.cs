// A stand-in for the Unity engine: the player loop, time, input and the log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.gameObject.live)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.gameObject.live)
                {
                    Send(b, "Update");
                }
            }
        }

        /// <summary>
        /// Here OnMouseDown goes straight to every behaviour on the target, whereas Unity sends it
        /// only when the mouse is pressed over the object's collider.
        /// </summary>
        public static void Click(GameObject target)
        {
            foreach (MonoBehaviour b in target.components.FindAll(c => c is MonoBehaviour))
            {
                Send(b, "OnMouseDown");
            }
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(b, null);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static HashSet<string> held = new HashSet<string>();

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static void SetButton(string buttonName, bool held)
        {
            if (held)
            {
                Input.held.Add(buttonName);
            }
            else
            {
                Input.held.Remove(buttonName);
            }
        }
    }
}
