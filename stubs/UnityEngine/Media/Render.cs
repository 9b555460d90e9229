// Stand-in for UnityEngine render types (Material, Renderer, MeshRenderer, MeshFilter, Mesh, CombineInstance, Light, LensFlare, Sprite, Animation): plain data, nothing is drawn.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public void CombineMeshes(CombineInstance[] combine) { }
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
		public Mesh sharedMesh { get; set; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}

	public class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
	}

	public class Sprite : Object
	{
	}

	public class Animation : Behaviour
	{
	}
}
