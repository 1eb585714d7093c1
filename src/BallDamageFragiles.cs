/*
 * While enabled, calls TakeDamage on any IFragileDamageable found on a collided object.
 */
using UnityEngine;
public class BallDamageFragiles : MonoBehaviour
{
    void Start()
    {
       
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (!enabled)
            return;
        
        other.gameObject.GetComponent<IFragileDamageable>()?.TakeDamage();
    }
}
