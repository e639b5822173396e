using TMPro;
using UnityEngine;

/* The GoodsSlot_UI script is one slot of a goods list in the shop.
 */
public class GoodsSlot_UI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI itemNameText;

    /// <summary>
    /// Shows the given goods in this slot.
    /// </summary>
    /// <param name="_item">The goods of this slot.</param>
    public void SetupGoodsSlot(ItemData _item)
    {
        itemNameText.text = _item.itemName;
    }
}
