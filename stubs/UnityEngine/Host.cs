// Stand-in for the Unity engine (a host program that cannot run here; not this product's code):
// the frame loop and coroutines. Host is the stand-in's own: what the engine does between frames,
// called by whoever plays the engine (the example, the tests).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static int s_frame;
        internal static double s_time;

        /// <summary>One frame: Start for scripts that have not had it, Update, then the coroutines
        /// whose wait is over.</summary>
        public static void RunFrame(float deltaTime)
        {
            s_frame++;
            s_time += deltaTime;
            Time.deltaTime = deltaTime;

            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in s_objects.ToArray())
            {
                foreach (Component component in gameObject.m_components)
                {
                    if (component is MonoBehaviour && ((MonoBehaviour)component).m_onEnabled)
                        scripts.Add((MonoBehaviour)component);
                }
            }

            foreach (MonoBehaviour script in scripts)
            {
                if (script.m_onEnabled && !script.m_started)
                {
                    script.m_started = true;
                    script.send("Start");
                }
            }

            foreach (MonoBehaviour script in scripts)
            {
                if (script.m_onEnabled)
                    script.send("Update");
            }

            foreach (Coroutine coroutine in Coroutine.s_running.ToArray())
            {
                if (coroutine.ready)
                    coroutine.step();
            }
        }

        /// <summary>Destroys every object, so the next run starts from an empty scene; PlayerPrefs
        /// and the clock start over too.</summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in s_objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                    Object.Destroy(gameObject);
            }

            Coroutine.s_running.Clear();
            PlayerPrefs.s_values.Clear();
            s_frame = 0;
            s_time = 0;
            Time.deltaTime = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_running = new List<Coroutine>();

        private MonoBehaviour m_owner;
        private IEnumerator m_routine;
        private string m_name;
        private bool m_done;
        private int m_frame;
        private double m_resumeAt;
        private Coroutine m_waitFor;
        private readonly List<Coroutine> m_waiters = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine coroutine = new Coroutine { m_owner = owner, m_routine = routine, m_name = name };
            s_running.Add(coroutine);
            coroutine.step();
            return coroutine;
        }

        internal static void stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine coroutine in s_running.ToArray())
            {
                if (coroutine.m_owner == owner && (name == null || coroutine.m_name == name))
                {
                    coroutine.m_done = true;
                    s_running.Remove(coroutine);
                }
            }
        }

        /// <summary>null waits for the next frame, WaitForSeconds for that much frame time, a
        /// Coroutine until it has ended.</summary>
        internal bool ready
        {
            get { return !m_done && m_waitFor == null && Host.s_frame > m_frame && Host.s_time >= m_resumeAt; }
        }

        internal void step()
        {
            while (!m_done)
            {
                if (!m_routine.MoveNext())
                {
                    m_done = true;
                    s_running.Remove(this);
                    foreach (Coroutine waiter in m_waiters)
                    {
                        waiter.m_waitFor = null;
                        waiter.step();
                    }
                    return;
                }

                m_frame = Host.s_frame;
                m_resumeAt = 0;
                object current = m_routine.Current;

                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                    m_resumeAt = Host.s_time + wait.m_seconds;

                Coroutine other = current as Coroutine;
                if (other == null)
                    return;
                if (!other.m_done)
                {
                    m_waitFor = other;
                    other.m_waiters.Add(this);
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
