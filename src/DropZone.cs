/*
 * Accepts one named collectable. When an object whose Collectable itemName equals targetName
 * enters the trigger, the object is hidden, the placed sprite is shown and the player's
 * numItemsCollected goes up, which HomeSong reads.
 */
using UnityEngine;

public class DropZone : MonoBehaviour
{
    public GameObject targetSprite;
    public string targetName;

    public Player player;
    void Start()
    {
        targetSprite.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Collectable>() != null)
        {
            if (collision.gameObject.GetComponent<Collectable>().itemName == targetName)
            {
                player.numItemsCollected++;
                collision.gameObject.SetActive(false);
                targetSprite.SetActive(true);
            }
        }
    }
}
