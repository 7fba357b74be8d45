// Stand-in for the engine's (UnityEngine) time, log, application, camera, sprite, animator and gizmos.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        internal static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Ends the host.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// No tag check here, unlike Unity, whose main camera must be tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();
    }

    public class SpriteRenderer : Behaviour { }

    /// <summary>Keeps the parameters and the state that the game sets; it plays nothing.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state { get; private set; }

        /// <summary>
        /// Any name is stored; Unity warns on a parameter the controller lacks.
        /// </summary>
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void Play(string stateName) => state = stateName;
    }

    /// <summary>Draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
