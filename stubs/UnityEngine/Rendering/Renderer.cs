// Stand-in for UnityEngine.Renderer: nothing is drawn; material is the renderer's own, made on first use.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial;

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}
	}
}
