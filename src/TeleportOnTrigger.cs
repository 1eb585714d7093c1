/*
 * Moves physics bodies from this trigger to its twin. Bodies registered in Map.PhysicsObjects are
 * buffered while inside the trigger, and Update teleports any whose center of mass has moved skin
 * past the portal's Y: below it normally, above it when facingDown. The move keeps the body's
 * horizontal offset from this portal and places it skin past the twin on the twin's side, using
 * the Toaster or ITeleportable route when the body has one. Each teleport puffs particles at both
 * ends, bounces both portals and raises OnTeleport and OnTeleportFeedback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using APPack;

public class TeleportOnTrigger : MonoBehaviour
{
    /// <summary>
    /// Bodies inside the trigger, without duplicates; filled and emptied by the trigger enter and
    /// exit callbacks.
    /// </summary>
    List<Rigidbody2D> triggerBuffer = new List< Rigidbody2D>();

    public TeleportOnTrigger twin;

    /// <summary>
    /// The distance past the portal line that triggers a teleport, and also the offset past the
    /// twin at which the body lands.
    /// </summary>
    const float skin = 0.15f;

    public bool facingDown;

    public ParticleSystem puffParticles;
    public PortalBounce portalBounce;

    public UnityEngine.Events.UnityAction OnTeleport;
    public UnityEngine.Events.UnityAction<Vector3, Vector3> OnTeleportFeedback;

    private void Update()
    {
        for (int i = 0; i < triggerBuffer.Count; i++)
        {
            Vector3 pos = triggerBuffer[i].transform.TransformPoint(triggerBuffer[i].centerOfMass);

            // For example, with a portal that is not facingDown at y = 2, a body teleports once
            // its center of mass falls below 1.85.
            if ((!facingDown && pos.y < transform.position.y - skin) | (facingDown && pos.y > transform.position.y + skin))
            {
                TeleportObject(triggerBuffer[i]);
            }
        }
    }

    public void TeleportObject(Rigidbody2D obj)
    {
        // The entry point is read before the move so the feedback can puff at both ends.
        Vector3 inPosition = obj.transform.TransformPoint(obj.centerOfMass);
        Vector3 outPosition = MoveObjectToTwin(obj);

        TeleportFeedback(inPosition, outPosition);
        if (OnTeleportFeedback != null) OnTeleportFeedback(inPosition, outPosition);
    }

    public void TeleportFeedback(Vector3 inPosition, Vector3 outPosition)
    {
        PuffAtPosition(inPosition);
        portalBounce.StartBounce();

        PuffAtPosition(outPosition);
        twin.portalBounce.StartBounce();

        OnTeleport.Raise();
    }

    public Vector3 MoveObjectToTwin(Rigidbody2D obj)
    {
        // Subtracting the center-of-mass offset puts the center of mass, not the pivot, on the
        // twin, and the next line adds the center's X distance from this portal. Example: pivot at
        // (5, 1), center at (5.2, 1), this portal at (4, 1) and twin at (10, 6) give X = 10 - 0.2
        // + 1.2 = 11 and Y = 6.
        Vector3 twinPos = twin.transform.position - (obj.transform.TransformPoint(obj.centerOfMass) - obj.transform.position);
        twinPos.x += (obj.transform.TransformPoint(obj.centerOfMass) - transform.position).x;

        // Y is then pushed skin further: up for a twin that is not facingDown, down for one that
        // is. In the example, 6 becomes 6.15.
        twinPos.y += skin * (twin.facingDown ? -1 : 1);

        // Toasters move together with their carried objects, other ITeleportable bodies get the
        // position plus their current rotation, and anything else simply has its transform moved.
        Toaster toaster = obj.GetComponent<Toaster>();

        if (toaster != null)
        {
            toaster.TeleportWithObjects(twinPos);
            return twinPos;
        }

        ITeleportable teleportable = obj.GetComponent<ITeleportable>();

        if (teleportable != null)
        {
            teleportable.Teleport(twinPos, obj.transform.rotation);
            return twinPos;
        }

        obj.transform.position = twinPos;
        return twinPos;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Only bodies registered in Map.PhysicsObjects are tracked, and the Contains check keeps
        // the buffer free of duplicates.
        if (Map.PhysicsObjects.Contains(other.attachedRigidbody))
        {
            if (!triggerBuffer.Contains(other.attachedRigidbody))
            {
                triggerBuffer.Add(other.attachedRigidbody);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (Map.PhysicsObjects.Contains(other.attachedRigidbody))
        {
            if (triggerBuffer.Contains(other.attachedRigidbody))
            {
                triggerBuffer.Remove(other.attachedRigidbody);
            }
        }
    }

    public int ObjectsInsidePortalCount()
    {
        return triggerBuffer.Count;
    }

    void PuffAtPosition(Vector3 pos)
    {
        puffParticles.transform.position = pos;
        puffParticles.Emit(5);
    }
}
