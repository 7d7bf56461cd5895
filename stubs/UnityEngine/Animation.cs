// Stand-in for Unity's Animator and ParticleSystem. Animation clips are art; what the game needs
// of them are their events, so the host attaches an event to a parameter (AddEvent): when that
// trigger is set, or that bool turns true, the method is sent to the Animator's object after the
// delay. The delay runs only while the Animator is enabled and its object active, and a later
// SetTrigger drops the pending events (the state has changed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private class AnimationEvent
        {
            public string parameter;
            public string method;
            public float delay;
        }

        private List<AnimationEvent> events = new List<AnimationEvent>();
        private List<AnimationEvent> pending = new List<AnimationEvent>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void AddEvent(string parameter, string method, float delay)
        {
            events.Add(new AnimationEvent { parameter = parameter, method = method, delay = delay });
        }

        public void SetBool(string parameter, bool value)
        {
            bool before;
            bools.TryGetValue(parameter, out before);
            bools[parameter] = value;
            if (value && !before)
            {
                Fire(parameter);
            }
        }

        public void SetTrigger(string parameter)
        {
            pending.Clear();
            Fire(parameter);
        }

        void Fire(string parameter)
        {
            foreach (AnimationEvent e in events)
            {
                if (e.parameter == parameter)
                {
                    pending.Add(new AnimationEvent { parameter = parameter, method = e.method, delay = e.delay });
                }
            }
        }

        internal void Advance(float seconds)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (AnimationEvent e in pending.ToArray())
            {
                e.delay -= seconds;
                if (e.delay <= 0 && pending.Remove(e))
                {
                    gameObject.SendMessage(e.method);
                }
            }
        }
    }

    public class ParticleSystem : Component
    {
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }
    }
}
