// Stand-in for UnityEngine's Renderer family (MeshRenderer, SpriteRenderer, TrailRenderer,
// LineRenderer; Unity not available here): nothing is drawn, materials, property blocks and the
// drawn values are held. `material`/`materials` make per-renderer copies on first access, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		readonly Dictionary<int, MaterialPropertyBlock> blocks = new Dictionary<int, MaterialPropertyBlock>();

		// A unit-sized box at the object, scaled like it (there is no mesh).
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

		public Material sharedMaterial
		{
			get => shared.Length > 0 ? shared[0] : null;
			set
			{
				if (shared.Length == 0)
					shared = new Material[1];
				shared[0] = value;
			}
		}

		// Returns a copy of the array, as Unity does; assigning replaces the slots.
		public Material[] sharedMaterials
		{
			get => (Material[])shared.Clone();
			set => shared = value == null ? new Material[0] : (Material[])value.Clone();
		}

		public Material material { get => Instance(0); set => sharedMaterial = value; }

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++)
					Instance(i);
				return sharedMaterials;
			}
			set => sharedMaterials = value;
		}

		Material Instance(int i)
		{
			if (i >= shared.Length || shared[i] == null)
				return null;
			if (!ReferenceEquals(shared[i].owner, this))
				shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)", owner = this };
			return shared[i];
		}

		public void GetPropertyBlock(MaterialPropertyBlock block) => GetPropertyBlock(block, -1);
		public void GetPropertyBlock(MaterialPropertyBlock block, int materialIndex)
		{
			block.props = blocks.TryGetValue(materialIndex, out MaterialPropertyBlock held)
				? new Dictionary<int, object>(held.props) : new Dictionary<int, object>();
		}

		public void SetPropertyBlock(MaterialPropertyBlock block) => SetPropertyBlock(block, -1);
		public void SetPropertyBlock(MaterialPropertyBlock block, int materialIndex)
		{
			if (block == null)
				blocks.Remove(materialIndex);
			else
				blocks[materialIndex] = new MaterialPropertyBlock { props = new Dictionary<int, object>(block.props) };
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public Gradient colorGradient { get; set; } = new Gradient();
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];

		public void SetPositions(Vector3[] positions) => this.positions = (Vector3[])positions.Clone();
	}
}
