// Stand-in for Unity's Renderer, MeshRenderer and MeshFilter: they hold their material and mesh.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        /// <summary>This renderer's own material (a blank one until set); Instantiate gives copies their own.</summary>
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }

        internal override void AfterClone() { if (!(mat is null)) mat = new Material(mat); }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
    }
}
