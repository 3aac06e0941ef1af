// Stand-in for the Unity engine (a host program that cannot run here; not this product's code):
// built-in components with no device behind them. They hold, or record, what they are asked.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The states it was asked to play, in order.</summary>
        public readonly List<string> playedStates = new List<string>();

        public void Play(string stateName)
        {
            playedStates.Add(stateName);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playedStates.Add(stateName);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The clips it was asked to play, in order.</summary>
        public readonly List<AudioClip> playedClips = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            playedClips.Add(clip);
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;

        /// <summary>The enabled cameras of live objects.</summary>
        public static Camera[] allCameras
        {
            get { return Host.s_objects.Where((GameObject o) => o.isLive).SelectMany((GameObject o) => o.m_components.OfType<Camera>()).Where((Camera c) => c.enabled).ToArray(); }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
