/*
 * Damages any IDamageable body that touches it: once on first contact and again after every 0.2 s
 * of continued contact. Each hit pushes the body away with an impulse along the first contact
 * normal and raises OnDamageDealed.
 */
using UnityEngine;
using UnityEngine.Events;

public class DamageCollider : MonoBehaviour
{
    public float repellForce = 5;
    private float timer;
    public UnityAction OnDamageDealed;
    
    void OnCollisionEnter2D(Collision2D coll)
    {
        // There is a single timer for all touching bodies, so any new contact restarts the count.
        timer = 0;
        TryDamage(coll);
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        timer += Time.deltaTime;
        
        // Past 0.2 s of contact the body is hit again and the timer restarts.
        if (timer > .2f)
        {
            timer = 0;
            TryDamage(coll);
        }
    }

    public void TryDamage(Collision2D coll)
    {
        var idamageable = coll.gameObject.GetComponent<IDamageable>();
        if (idamageable != null)
        {
            if (coll.contacts.Length != 0)
            {
                // The impulse needs both a contact point and a rigidbody, but damage is dealt
                // either way.
                coll.collider.attachedRigidbody?.AddForce(coll.contacts[0].normal * -1 * repellForce, ForceMode2D.Impulse);
            }
            idamageable.TakeDamage();
            OnDamageDealed?.Invoke();
        }
    }   
}
