// Stand-in for the Unity engine's audio (UnityEngine), which can't be had here: no sound is made,
// but playback time runs with the frames, and each start, pause and resume of a clip is logged as the
// device's speaker.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float time;
        bool Paused;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
            Paused = false;
            Debug.Log("AudioSource plays " + clip.name + " at volume " + volume);
        }

        public void Pause()
        {
            if (isPlaying || Paused)
            {
                Debug.Log("AudioSource pauses " + clip.name);
            }
            Paused = Paused || isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (isPlaying || Paused)
            {
                Debug.Log("AudioSource resumes " + clip.name);
            }
            isPlaying = isPlaying || Paused;
            Paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            Paused = false;
            time = 0;
        }

        /// <summary>Time wraps at the clip's end when looping, else playback stops there.</summary>
        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }
            time += deltaTime;
            if (time >= clip.length)
            {
                if (loop)
                {
                    time -= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
