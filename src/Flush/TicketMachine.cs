using System.Collections;
using System.Collections.Generic;
using Core; 
using Core.Enitites;
using UnityEngine;

public class TicketMachine : IOSimpleTap
{
    public GameObject ticket;
    /// <summary>
    /// Name given to each spawned ticket.
    /// </summary>
    public string name = "ticket";
    public float x = -1.01f;
    public float y = -1.88f;
    public float z = -0.1f;
    public float delay = 0f;

    private IEnumerator CreateTicket() {
        yield return new WaitForSeconds(delay);
        // Spawn point is offset along world axes, ignoring the machine's rotation and scale.
        var iObject = Instantiate(ticket, new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z + z), Quaternion.identity).GetComponent<IObject>();
        iObject.SetParent(this, null);
        iObject.SetISystem(iSystem);
        iObject.name = name;
        TouchCollider.enabled = true;
    }

    public override bool OnTap(Vector2 worldPos, int pointerId)
    {
        base.OnTap(worldPos, pointerId);
        // Taps are blocked until the ticket exists; if this object is disabled first, the
        // coroutine stops and the collider stays off.
        TouchCollider.enabled = false;
        StartCoroutine(CreateTicket());
        return true;
    }
}
