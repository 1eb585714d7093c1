/*
 * Gives static access, through Current, to the arena's colliders and renderers, so other code can
 * toggle the classic ground slab, animate ceiling and dome visibility and swap the field material.
 * Each static member does nothing when there is no Current terrain.
 */
using UnityEngine;

public class MatchTerrain : MonoBehaviour {
	public static MatchTerrain Current;

	[Header("Colliders")]
	public Collider2D groundCollider;
	public Collider2D ceilingCollider;
	public Collider2D[] topTiltedColliders;

	[Header("Repulsor")]
	public Transform[] repulsorsTransform;

	[Header("Renderers")]
	public GameObject groundVisual;
	public MeshRenderer classicGroundSlab;
	public MeshRenderer[] groundTrapDoors;
	public MeshRenderer fieldSides;
	public AnimatorHideable defaultCeiling;
	public MeshRenderer goalTowers;
	public MeshRenderer bottomBase;
	public AnimatorHideable dome;

	public MatchTerrain() {
		Current = this;
	}

	public static void SetClassicSlabActive(bool active) {
		if(Current != null) {
			Current.classicGroundSlab.gameObject.SetActive(active);
		}
	}

	public static void SetDefaultCeilingVisible(AnimVisibleState state) {
		if(Current != null) {
			Current.defaultCeiling.SetVisibleState(state);
		}
	}

	public static void SetDomeVisible(AnimVisibleState state) {
		if(Current != null) {
			Current.dome.SetVisibleState(state);
		}
	}
	/// <summary>
	/// The getter reads the second material slot of the field sides; the setter writes that same
	/// slot on the slab, the field sides and every trap door.
	/// </summary>
	public static Material FieldMaterial {
		get {
			if(Current == null)
				return null;
			return Current.fieldSides.materials[1];
		}
		set {
			if(Current == null)
				return;

			// Renderer.materials returns a copy of the array, so the slot is changed on the copy
			// and the whole array assigned back.
			Material[] groundSlabMats = Current.classicGroundSlab.materials;
			groundSlabMats[1] = value;
			Current.classicGroundSlab.materials = groundSlabMats;

			Material[] fieldMaterials = Current.fieldSides.materials;
			fieldMaterials[1] = value;
			Current.fieldSides.materials = fieldMaterials;

			for(int i=0; i<Current.groundTrapDoors.Length; i++)
			{
				Material[] trapDoorMaterials = Current.groundTrapDoors[i].materials;
				trapDoorMaterials[1] = value;
				Current.groundTrapDoors[i].materials = trapDoorMaterials;
			}
		}
	}

	/// <summary>
	/// Shows or hides every top tilted collider by toggling its GameObject.
	/// </summary>
	public void SetActiveTopTiltedCollider(bool _state)
	{
			for (int i = 0; i < topTiltedColliders.Length; i++) {
			topTiltedColliders[i].gameObject.SetActive(_state);
		}
	}
}
