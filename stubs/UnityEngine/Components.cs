// Stand-in for the Unity engine (UnityEngine): cameras, lights, renderers, animators, audio,
// materials, textures and canvases. No output device: what they would show or play is kept as state
// for the host and tests to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;

        /// <summary>The enabled cameras on active objects of the active scene.</summary>
        internal static IEnumerable<Camera> active
        {
            get
            {
                foreach (var c in Engine.activeScene.components.ToArray())
                    if (c is Camera cam && !c.destroyed && cam.enabled && cam.gameObject.activeInHierarchy) yield return cam;
            }
        }

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var cam in active)
                    if (cam.CompareTag("MainCamera")) return cam;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)System.Math.Tan(fieldOfView * Mathf.PI / 360f);
            float x = (pos.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height;
            float y = (pos.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        /// <summary>In front of an active camera and within its far clip plane.</summary>
        public bool isVisible
        {
            get
            {
                foreach (var cam in Camera.active)
                {
                    Vector3 d = transform.position - cam.transform.position;
                    if (Vector3.Dot(d, cam.transform.forward) > 0f && d.magnitude <= cam.farClipPlane) return true;
                }
                return false;
            }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>Stand-in only: the state last played.</summary>
        public string currentState { get; private set; }

        public void Play(string stateName) => currentState = stateName;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>Stand-in only: every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => played.Add(clip);
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : default;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0f;
        public Vector4 GetVector(string name) => values.TryGetValue(name, out var v) ? (Vector4)v : default;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }

    public static class Graphics
    {
        /// <summary>Stand-in only: the material of the last blit.</summary>
        public static Material blitMaterial { get; private set; }

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => blitMaterial = mat;
    }

    public class Canvas : Behaviour { }
}
