/*
 * Lets the player carry one collectable at a time. The PickUp button grabs a collectable within
 * pickupRange when the hands are empty and drops the held one otherwise. numItemsCollected is
 * raised by DropZone and read by HomeSong.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

    private Rigidbody2D rb2d;
    private Collectable heldCollectable;
    public Transform collectableSlot;
    public float pickupRange;

    public int numItemsCollected;

    private float distanceFromHome;
    private bool hasCollectable;
    public bool HasCollectable
    {
        get
        {
            // Holding is derived from heldCollectable, so Collect and Drop only set or clear that
            // reference.
            return heldCollectable != null;
        }
    }

    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (HasCollectable == false)
        {
            if (Input.GetButtonDown("PickUp"))
            {
                Collect();
            }
        }
        else
        {
            if (Input.GetButtonDown("PickUp"))
            {
                Drop();
            }


        }
    }

    void Collect()
    {
        // Only the Collectables layer is tested, and OverlapCircle returns a single collider even
        // if several overlap.
        Collider2D collectableCollider = Physics2D.OverlapCircle(rb2d.position, pickupRange, 1 << LayerMask.NameToLayer("Collectables"));
        print(collectableCollider);
        if (collectableCollider != null)
        {
            Collectable collectable = collectableCollider.GetComponent<Collectable>();

            if (collectable != null)
            {
                heldCollectable = collectable;
                heldCollectable.transform.parent = collectableSlot;
                // With simulation off, the item moves with collectableSlot as its child instead of
                // being moved by physics.
                heldCollectable.GetComponent<Rigidbody2D>().simulated = false;

            }
        }
    }

    void Drop()
    {
        heldCollectable.transform.SetParent(null);
        heldCollectable.GetComponent<Rigidbody2D>().simulated = true;
        heldCollectable = null;
    }

    void UseCollectable()
    {

    }
}
