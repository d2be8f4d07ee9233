// A plain stand-in for the Unity engine API, written for this project: Behaviour, MonoBehaviour,
// coroutines, InvokeRepeating and SendMessage (methods found by name through reflection, private
// ones included).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // The first step runs at once, as in Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scene.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartByName(methodName, null, false);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartByName(methodName, value, true);
        }

        Coroutine StartByName(string methodName, object value, bool hasValue)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value, hasValue);
            IEnumerator routine = m == null ? null : Messages.Call(this, m, value) as IEnumerator;
            if (routine == null)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Scene.StartCoroutine(this, routine, methodName);
        }

        // Stops only the coroutines of this behaviour that were started by that name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Scene.coroutines)
                if (co.owner == this && co.byName == methodName)
                    co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Scene.coroutines)
                if (co.owner == this)
                    co.done = true;
        }

        // Calls the method after time seconds, then every repeatRate seconds, at most once a frame.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (Messages.Find(GetType(), methodName, null, false) == null)
            {
                Debug.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Scene.invokes.Add(new Scene.Invocation
            {
                owner = this,
                methodName = methodName,
                next = Scene.time + time,
                rate = repeatRate
            });
        }

        public void CancelInvoke()
        {
            Scene.invokes.RemoveAll(inv => inv.owner == this);
        }
    }

    // A running coroutine, as returned by StartCoroutine; yielding it waits for it to finish.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string byName;
        internal bool done;
        internal object waitOn;
        internal double resumeAt;
        internal int lastFrame;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Finding and calling script methods by name, as SendMessage and the engine's own calls do.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, Type, bool), MethodInfo> cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();

        // A method of that name declared by the script classes (not the engine's), private too.
        // Without a value only a 0-parameter method fits; with one, a 0-parameter method (the value
        // is ignored) or a 1-parameter method the value is assignable to without conversion.
        internal static MethodInfo Find(Type type, string name, object value, bool hasValue)
        {
            Type valueType = value == null ? null : value.GetType();
            var key = (type, name, valueType, hasValue);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
                return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t.Assembly != typeof(MonoBehaviour).Assembly && found == null; t = t.BaseType)
            {
                MethodInfo withNone = null, withOne = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        withNone = m;
                    else if (ps.Length == 1 && hasValue && Accepts(ps[0].ParameterType, value))
                        withOne = m;
                }
                found = withOne ?? withNone;
            }
            cache[key] = found;
            return found;
        }

        static bool Accepts(Type parameterType, object value)
        {
            if (value == null)
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            return parameterType.IsInstanceOfType(value);
        }

        // Calls the method; an exception is logged, as the engine does, and null returned.
        internal static object Call(MonoBehaviour target, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Scene.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // Calls a 0-parameter engine message (Awake, Start, Update...) if the script has it.
        internal static void CallIfPresent(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, null, false);
            if (m != null)
                Call(target, m, null);
        }

        // Calls the method on every MonoBehaviour of the object; true if any had it.
        internal static bool Broadcast(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                MethodInfo m = Find(mb.GetType(), name, value, hasValue);
                if (m == null)
                    continue;
                received = true;
                Call(mb, m, value);
            }
            return received;
        }

        // An inactive object gets no message, as in the engine.
        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            if (!go.activeInHierarchy || !Broadcast(go, name, value, hasValue))
                Debug.Log("SendMessage " + name + " has no receiver!");
        }
    }
}
