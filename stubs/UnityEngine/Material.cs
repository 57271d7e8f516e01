// Stand-in for Unity's Material, Shader, Texture, Texture2D, RenderTexture and Mesh: plain holders of what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        internal Material() { }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        /// <summary>As in Unity, a material always has a shader (a blank one starts on "Standard").</summary>
        public Shader shader { get; set; } = Shader.Find("Standard");
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public float GetFloat(string name) { return floats.TryGetValue(name, out var f) ? f : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>The same Shader object for the same name.</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public sealed class Mesh : Object { }

    public static class Graphics
    {
        /// <summary>Nothing is drawn.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
