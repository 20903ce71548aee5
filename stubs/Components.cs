// Stand-in for the Unity engine's built-in components, not the engine itself: no physics is simulated and
// no sound is heard. The host raises OnTriggerEnter and OnCollisionEnter with SendMessage; sounds played are
// written to AudioSource.played for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// The clips played, with the volume, until the host clears the list.
        /// </summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Note(clip);
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Note(clip);
        }

        void Note(AudioClip played)
        {
            AudioSource.played.Add(played?.name + " volume " + volume + (mute ? " muted" : string.Empty));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity;
    }

    public class PhysicMaterial
    {
        public float bounciness;
    }

    public class Collider : Component
    {
        public PhysicMaterial material = new PhysicMaterial();
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class Animation : Component
    {
        /// <summary>
        /// The clips queued, in order.
        /// </summary>
        public readonly List<string> queue = new List<string>();

        public void PlayQueued(string animation)
        {
            queue.Add(animation);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}
