// Stand-in for the Unity engine's modules and packages that src/ uses: UnityEngine.SceneManagement,
// .AI, .Animations, .UI, .Rendering, .Rendering.Universal, .EventSystems, .Audio and TextMeshPro
// (TMPro). Plain: only the members that src/ and the host call; widgets keep their values as state.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal SceneData data;
        public string name => data?.name;

        public GameObject[] GetRootGameObjects() =>
            data.objects.FindAll(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, (string name, Action build)> builders =
            new Dictionary<string, (string name, Action build)>(StringComparer.OrdinalIgnoreCase);
        static (string name, Action build)? pending;

        /// <summary>Stand-in only: the host registers the builder of each scene the code loads by name.</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = (name, build);

        public static Scene GetActiveScene() => new Scene { data = Engine.activeScene };

        /// <summary>Acts at the end of the frame; names match case-insensitively.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out var scene))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = scene;
        }

        /// <summary>The active name becomes the registered one.</summary>
        internal static void LoadPending()
        {
            if (pending == null) return;
            var scene = pending.Value;
            pending = null;
            Engine.SwitchScene(scene.name, scene.build);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath { }

    /// <summary>Moves its object straight toward its destination at its speed unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        bool hasDestination;

        /// <summary>
        /// This always returns true and only stores the target, moving in a straight line. Unity's
        /// NavMeshAgent can return false when the request fails, and it follows a navmesh path.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void Move(float dt)
        {
            if (!enabled || isStopped || !hasDestination) return;
            Vector3 gap = destination - transform.position;
            float step = speed * dt;
            transform.position = gap.magnitude <= step ? destination : transform.position + gap.normalized * step;
        }
    }
}

namespace UnityEngine.Animations
{
    public class LookAtConstraint : Behaviour
    {
        public float roll;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        public float minValue;
        public float maxValue = 1f;
        /// <summary>
        /// Setting value here only clamps it. Unity's Slider also raises onValueChanged when value
        /// is set.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.Rendering
{
    public class RenderPipelineAsset : ScriptableObject { }

    public class Volume : MonoBehaviour
    {
        public float weight = 1f;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public enum UpscalingFilterSelection { Auto, Linear, Point, FSR, STP }

    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        public UpscalingFilterSelection upscalingFilter;
        public float renderScale = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        int _value;
        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// Setting value here raises no onValueChanged, and neither does setting TMP_InputField's
        /// text. TextMeshPro's TMP_Dropdown and TMP_InputField raise it in both cases.
        /// </summary>
        public int value { get => _value; set => _value = Math.Max(0, Math.Min(value, options.Count - 1)); }

        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
    }
}
