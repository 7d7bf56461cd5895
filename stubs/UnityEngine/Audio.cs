// Stand-in for Unity's sound: clips with a length, sources that play them for that long, and
// Resources.Load of a clip from a WAV file beside the program. Nothing is heard; each sound that
// starts is printed as "[sound] CLIP".
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private bool paused;
        private float played;

        public bool isPlaying
        {
            get { return playing && !paused; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            paused = false;
            played = 0;
            Console.WriteLine("[sound] " + clip.name);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal void Advance(float seconds)
        {
            if (isPlaying && !loop)
            {
                played += seconds;
                playing = played < clip.length;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null)
            {
                Console.WriteLine("[sound] " + clip.name);
            }
        }
    }

    public static class Resources
    {
        // Only audio is loaded: Resources/PATH.wav beside the program; null where there is none.
        // The clip is named by its path, so what is heard shows where it came from.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (typeof(T) != typeof(AudioClip) || !File.Exists(file))
            {
                return null;
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
            {
                reader.ReadBytes(12);
                int channels = 1, frequency = 1, bits = 8;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (chunk == "fmt ")
                    {
                        byte[] format = reader.ReadBytes(size);
                        channels = BitConverter.ToInt16(format, 2);
                        frequency = BitConverter.ToInt32(format, 4);
                        bits = BitConverter.ToInt16(format, 14);
                    }
                    else if (chunk == "data")
                    {
                        return AudioClip.Create(path, size / (channels * bits / 8), channels, frequency, false) as T;
                    }
                    else
                    {
                        reader.ReadBytes(size);
                    }
                }
            }
            return null;
        }
    }
}
