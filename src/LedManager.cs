using UnityEngine;

/// <summary>
/// Runs in the editor too, so the shared material color is overwritten there as well.
/// </summary>
[ExecuteInEditMode]
public class LedManager : MonoBehaviour {

    public Material led;
    
    public Color color;

	// Use this for initialization
	void OnEnable () {
        // Scale and color are forced on each enable, which discards inspector edits.
        transform.localScale = Vector3.one * 0.17f;
        color = Color.red;
        led.color = color;
    }
	
	// Update is called once per frame
	void Update () {

        // Writes the shared material every frame, so changing color recolors every LED that uses
        // it.
        led.color = color;  

	}
}
