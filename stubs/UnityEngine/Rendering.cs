// Stand-in for Unity: renderers, materials, line renderer, particles and textures as plain data holders (no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> m_TextureScales = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_TextureScales = new Dictionary<string, Vector2>(source.m_TextureScales);
		}

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_TextureScales[propertyName] = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Reading material returns the assigned object itself, while Unity copies the shared
		/// material on first access.
		/// </summary>
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];

		public Color startColor { get; set; }
		public Color endColor { get; set; }

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { System.Array.Resize(ref m_Positions, value); }
		}

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	public class ParticleSystem : Component { }
}
