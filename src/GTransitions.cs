using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed transitions advanced by Time.deltaTime from GameManager.Update. Each waits its delay,
/// calls its start callback, passes its progress (0 to 1) to its step over its length and then
/// calls its end callback. Callbacks may release or add transitions.
/// </summary>
public static class GTransitions
{
    public delegate void Step(float progress);

    private class Transition
    {
        public float delay;
        public float length;
        public Step step;
        public Callback onStart;
        public Callback onComplete;

        public float elapsed;
        public bool started;
        public bool dead;
    }

    private static List<Transition> transitions = new List<Transition>();

    public static void Init()
    {
        transitions = new List<Transition>();
    }

    /// <summary>
    /// Drops the running transitions. They are marked dead so a snapshot being updated skips
    /// them; transitions added afterwards run.
    /// </summary>
    public static void Release()
    {
        foreach (Transition transition in transitions)
        {
            transition.dead = true;
        }
        transitions.Clear();
    }

    public static void Add(float delay, float length, Step step, Callback onStart, Callback onComplete)
    {
        Transition transition = new Transition();
        transition.delay = delay;
        transition.length = length;
        transition.step = step;
        transition.onStart = onStart;
        transition.onComplete = onComplete;
        transitions.Add(transition);
    }

    /// <summary>
    /// Runs over a snapshot, so callbacks can change the list. A transition added during this
    /// update starts advancing on the next one.
    /// </summary>
    public static void Update()
    {
        Transition[] running = transitions.ToArray();
        foreach (Transition transition in running)
        {
            if (transition.dead)
            {
                continue;
            }

            transition.elapsed += Time.deltaTime;
            if (transition.elapsed < transition.delay)
            {
                continue;
            }

            if (!transition.started)
            {
                transition.started = true;
                if (transition.onStart != null)
                {
                    transition.onStart();
                }
                if (transition.dead)
                {
                    continue;
                }
            }

            // A zero length completes at once.
            float progress = 1;
            if (transition.length > 0)
            {
                progress = Mathf.Clamp01((transition.elapsed - transition.delay) / transition.length);
            }
            transition.step(progress);

            if (progress >= 1)
            {
                // Removed before the end callback, which may start new transitions or release all.
                transition.dead = true;
                transitions.Remove(transition);
                if (transition.onComplete != null)
                {
                    transition.onComplete();
                }
            }
        }
    }
}
