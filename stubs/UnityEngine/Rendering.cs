// Stand-in for the Unity engine: what the scripts set on renderers, particles, the UI and the scene
// manager. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The host registers a builder for each scene's build index.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();

        /// <summary>
        /// Ends the current scene's objects and builds the scene registered for the index.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject o in Engine.objects)
            {
                o.destroyed = true;
            }
            Engine.objects.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}
