// Stand-in for the Unity engine: renderers, materials, texts, lights, cameras and colliders.
// Nothing is drawn; these record the state the scripts set, and the collider answers rays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Unity's Shader.Find returns null for a name it does not know, but this stub makes and
        /// caches a Shader for any name, so Find never returns null here.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                shaders[name] = s;
            }
            return s;
        }
    }

    /// <summary>Colours by property name; color is the "_Color" property.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? string.Empty : shader.name;
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0);
        }
    }

    public class Renderer : Component
    {
        private Material[] mats = new Material[0];
        private bool instanced;

        public bool enabled = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>Nothing is culled here: an enabled renderer on an active object counts as seen.</summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); instanced = false; }
        }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        /// <summary>As in Unity, the first use makes this renderer its own copies of its materials.</summary>
        public Material[] materials
        {
            get
            {
                if (mats.Length == 0) mats = new[] { new Material(Shader.Find("Standard")) };
                if (!instanced)
                {
                    for (int i = 0; i < mats.Length; i++)
                        if (mats[i] != null) mats[i] = new Material(mats[i]);
                    instanced = true;
                }
                return (Material[])mats.Clone();
            }
            set { mats = (Material[])value.Clone(); instanced = true; }
        }

        public Material material
        {
            get { return materials[0]; }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        private float[] cull = new float[32];

        public float[] layerCullDistances
        {
            get { return (float[])cull.Clone(); }
            set { cull = (float[])value.Clone(); }
        }
    }

    public class Projector : Behaviour
    {
        public Material material;
        public float aspectRatio = 1f;
    }

    /// <summary>A box of the object's scale around its position, turned with it.</summary>
    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>Hits only a box the ray enters in front of its origin, within maxDistance.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (ray.origin - transform.position), d = inv * ray.direction;
            Vector3 half = transform.lossyScale * 0.5f;
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9)
                {
                    if (Math.Abs(os[i]) > hs[i]) return false;
                    continue;
                }
                double t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near <= 0 || near > maxDistance) return false;
            hitInfo.distance = (float)near;
            hitInfo.collider = this;
            return true;
        }
    }
}
