// Stand-in for the Unity engine's player loop: behaviours get Awake when added and Update once a frame,
// and coroutines are stepped frame by frame. Engine is the stand-in's own handle for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        public bool Done { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        /// <summary>
        /// The seconds are ignored. Unity resumes the routine after that much scaled time, but here
        /// the wait ends on the next frame, like any other yield.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, and time counts frames at that rate. In Unity both
        /// follow the real frame times.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time => Engine.Frame / 60f;
        public static int frameCount => Engine.Frame;
    }

    /// <summary>The stand-in's frame loop. Not part of the engine's surface; the host and tests drive it.</summary>
    public static class Engine
    {
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        public static int Frame { get; private set; }
        internal static IEnumerable<MonoBehaviour> Behaviours => behaviours.ToList();

        internal static void Register(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            Invoke(mb, "Awake");
        }

        private static void Invoke(MonoBehaviour mb, string methodName)
        {
            for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(mb, null); return; }
            }
        }

        public static Coroutine Start(IEnumerator routine)
        {
            var c = new Coroutine();
            c.stack.Push(routine);
            Step(c);
            if (!c.Done) routines.Add(c);
            return c;
        }

        /// <summary>Runs a routine and steps frames until no routine is left; throws when one never ends.</summary>
        public static void Run(IEnumerator routine, int frameLimit = 10000)
        {
            Start(routine);
            int start = Frame;
            while (routines.Count > 0)
            {
                if (Frame - start > frameLimit)
                    throw new InvalidOperationException($"a routine is still running after {frameLimit} frames");
                NextFrame();
            }
        }

        public static void NextFrame()
        {
            Frame++;
            behaviours.RemoveAll(b => b == null);
            foreach (var b in behaviours.ToList())
                if (b != null && b.enabled && b.gameObject.activeSelf) Invoke(b, "Update");
            foreach (var c in routines.ToList())
            {
                if (c.waitingFor is Coroutine other && !other.Done) continue;
                if (c.waitingFor is CustomYieldInstruction w && w.keepWaiting) continue;
                c.waitingFor = null;
                Step(c);
            }
            routines.RemoveAll(c => c.Done);
        }

        /// <summary>Drops every running routine, as a new scene would.</summary>
        public static void Clear() => routines.Clear();

        private static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                var current = top.Current;
                if (current is CustomYieldInstruction wait)
                {
                    if (wait.keepWaiting) { c.waitingFor = wait; return; }
                    continue;
                }
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (current is Coroutine other)
                {
                    if (!other.Done) { c.waitingFor = other; return; }
                    continue;
                }
                return; // null, WaitForSeconds and the rest wait one frame
            }
            c.Done = true;
        }
    }
}
