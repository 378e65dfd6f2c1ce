// Stand-in for Unity's built-in components: Camera, renderers, Material, 2D colliders, CanvasGroup, audio (and UnityEngine.Audio).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, unrotated: the view is orthographicSize high (half) and aspect times that wide, around the camera.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Imitates Unity's components as plain data holders: cameras only map points, renderers
        /// and colliders just keep their fields, and the audio calls only print a line to the
        /// console instead of playing sound.
        /// </summary>
        public float orthographicSize = 5;

        /// <summary>
        /// Unity lets aspect be set; here it always follows the screen size.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera on an active object.
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((position.y - c.y) / orthographicSize + 1) / 2 * Screen.height, position.z - c.z);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material() { }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }

        public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : default(Color); }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool own;

        // The renderer's own copy of its shared material, made on first use as in Unity.
        public Material material
        {
            get
            {
                if (!own) sharedMaterial = sharedMaterial ? new Material(sharedMaterial) : new Material();
                own = true;
                return sharedMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class SpriteMask : Renderer { }

    public class MeshRenderer : Renderer { }

    public class CircleCollider2D : Behaviour { }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Log("plays", clip); }
        public void PlayOneShot(AudioClip clip) { Log("plays once", clip); }
        void Log(string what, AudioClip c) { Console.WriteLine("AudioSource " + name + " " + what + " " + (c ? c.name : "nothing")); }
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { Console.WriteLine("AudioMixerSnapshot " + name + " TransitionTo " + Mathf.F(timeToReach)); }
    }
}
