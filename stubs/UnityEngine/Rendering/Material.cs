// Stand-in for UnityEngine's Material, Shader and MaterialPropertyBlock (Unity not available here):
// no shading; property values are held and read back as written, by name or by Shader.PropertyToID.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		Shader() { }

		/// <summary>
		/// Any name gives a shader here, made on first request and then reused. Unity's Shader.Find
		/// gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out Shader s))
				found[name] = s = new Shader { name = name };
			return s;
		}

		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id))
				ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		internal Dictionary<int, object> props = new Dictionary<int, object>();
		internal Renderer owner;   // set on the per-renderer copy made by Renderer.material

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<int, object>(source.props);
		}

		public Shader shader { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		public void SetFloat(string name, float value) => props[Shader.PropertyToID(name)] = value;
		public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
		public float GetFloat(int id) => props.TryGetValue(id, out object v) && v is float f ? f : 0f;
		public void SetColor(string name, Color value) => props[Shader.PropertyToID(name)] = value;
		public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
		public Color GetColor(int id) => props.TryGetValue(id, out object v) && v is Color c ? c : default(Color);
		public void SetTexture(string name, Texture value) => props[Shader.PropertyToID(name)] = value;
		public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
		public Texture GetTexture(int id) => props.TryGetValue(id, out object v) ? v as Texture : null;
	}

	public sealed class MaterialPropertyBlock
	{
		internal Dictionary<int, object> props = new Dictionary<int, object>();

		public void SetFloat(string name, float value) => props[Shader.PropertyToID(name)] = value;
		public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
		public float GetFloat(int id) => props.TryGetValue(id, out object v) && v is float f ? f : 0f;
		public void SetColor(string name, Color value) => props[Shader.PropertyToID(name)] = value;
		public void SetTexture(string name, Texture value) => props[Shader.PropertyToID(name)] = value;
	}
}
