/*
 * Trigger of a dropped item. When a living player touches it, its collider is switched off and the
 * parent ItemObject picks the item up. It can also switch the collider off for turnOffDuration
 * seconds, so a freshly dropped item is not collected at once.
 */
using UnityEngine;

public class ItemObjectTrigger : MonoBehaviour
{
    #region Components
    public BoxCollider2D boxCollider { get; private set; }
    /// <summary>
    /// Looked up on every access. GetComponentInParent also checks this object itself.
    /// </summary>
    private ItemObject myItemObject => GetComponentInParent<ItemObject>(); // Get myitemobject by parent since it have a ItemObject script
    #endregion

    #region Parameters
    [SerializeField] float turnOffDuration;
    #endregion

    private void Awake()
    {
        boxCollider = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player player = collision.GetComponent<Player>();
        if (player != null)
        {
            if (player.stats.isDead)
            {
                return;
            }
            else
            {
                // Disabled before pickup so that further overlaps cannot trigger a second pickup.
                boxCollider.enabled = false;
                myItemObject.PickUpItem();
            }

        }
    }

    private System.Collections.IEnumerator TurnOffCollision()
    {
        boxCollider.enabled = false;

        // WaitForSeconds uses scaled time, so a lower time scale lengthens the pause.
        yield return new WaitForSeconds(turnOffDuration);

        boxCollider.enabled = true;
    }

    public void StartTurnOffCollisionCoroutine()
    {
        StartCoroutine(TurnOffCollision());
    }
}
