/*
 * Hides each object on the layer named Toast that collides with this one. The object must carry a
 * Toast component.
 */
using UnityEngine;

public class DestroyToast : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Toast"))
        {
            other.transform.GetComponent<Toast>().Hide();
        }
    }
}
