// Stand-in for Unity's built-in components (not Unity's code): camera and raycast against box
// colliders, animation clocks, animator parameters, audio, particles and sprites. Nothing is
// drawn or heard: each change a player would notice prints one line naming the object's path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // A screen point is a world point: the ray starts there, at the camera's depth.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        // The nearest box collider (smallest z) whose box holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // maxDistance is ignored and only x and y are tested, unlike Unity, which hits only
            // colliders within that distance along the ray.
            hitInfo = new RaycastHit
            {
                collider = Engine.objects.Where(o => o.activeInHierarchy)
                    .SelectMany(o => o.components.OfType<BoxCollider>())
                    .Where(c => Math.Abs(ray.origin.x - c.transform.position.x) <= c.size.x / 2
                        && Math.Abs(ray.origin.y - c.transform.position.y) <= c.size.y / 2)
                    .OrderBy(c => c.transform.position.z)
                    .FirstOrDefault()
            };
            return hitInfo.collider != null;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length = 0.5f;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new state here, unlike Unity, whose indexer gives null
                // for a clip the component does not hold.
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool isPlaying => states.Values.Any(s => s.playing);

        public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState state) && state.playing;

        public bool Play(string animation)
        {
            foreach (AnimationState state in states.Values)
                state.playing = false;
            this[animation].playing = true;
            Engine.Print("animation " + path + ": " + animation);
            // Play reports true even for a name never added, where Unity returns false and plays
            // nothing.
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.playing = false;
                state.time = 0;
            }
        }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState state in states.Values.Where(s => s.playing))
            {
                state.time += deltaTime * state.speed;
                if (state.time >= state.length || state.time < 0)
                {
                    state.playing = false;
                    state.time = 0;
                }
            }
        }

        internal override Component Copy(GameObject owner)
        {
            Animation copy = (Animation) base.Copy(owner);
            copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed, length = s.Value.length });
            return copy;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, int> integers = new Dictionary<string, int>();

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // The state, layer and normalizedTime change nothing here, unlike Unity, which jumps
            // the animator to that state.
            Engine.Print("animator " + path + ": " + stateName);
        }

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) == value)
                return;
            integers[name] = value;
            Engine.Print("animator " + path + ": " + name + " = " + value);
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public void Play()
        {
            Engine.Print("sound " + path);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // clip and volumeScale are ignored and pitch is never read, unlike Unity, which plays
            // the given clip scaled by volumeScale.
            Engine.Print("sound " + path);
        }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1;

        public void Play()
        {
            Engine.Print("particles " + path);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        private bool shown = true;
        private Sprite current;
        private Color tint = Color.white;

        public bool enabled
        {
            get { return shown; }
            set { Engine.Change(ref shown, value, "sprite " + (value ? "on " : "off ") + path); }
        }

        public Sprite sprite
        {
            get { return current; }
            set { Engine.Change(ref current, value, "sprite " + path + ": " + value?.name); }
        }

        public Color color
        {
            get { return tint; }
            set { Engine.Change(ref tint, value, "colour " + path + ": " + value); }
        }
    }

    // What TextMesh and UI.Text share: a text that prints when it changes.
    public abstract class Label : Component
    {
        private string shown = "";

        public string text
        {
            get { return shown; }
            set { Engine.Change(ref shown, value, "text " + path + ": " + value); }
        }
    }

    public class TextMesh : Label
    {
    }

    public struct LayerMask
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
