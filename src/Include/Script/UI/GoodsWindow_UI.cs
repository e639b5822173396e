using TMPro;
using UnityEngine;

/* The GoodsWindow_UI script shows the selected goods in the shop, or a remind message when a list has none.
 */
public class GoodsWindow_UI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI itemNameText;
    [SerializeField] private GameObject remindMessage;

    /// <summary>
    /// Shows the name of the given goods and hides the remind message.
    /// </summary>
    /// <param name="_item">The goods to show.</param>
    public void SetupGoodsWindow(ItemData _item)
    {
        remindMessage.SetActive(false);
        itemNameText.text = _item.itemName;
    }

    /// <summary>
    /// Clears the window and shows the remind message.
    /// </summary>
    public void TurnOnRemindMessage()
    {
        itemNameText.text = "";
        remindMessage.SetActive(true);
    }
}
