using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/* This GoodsList_UI handles the UI for displaying and managing goods in a shop interface.
 * It inherits from the MonoBehaviour class, implements the IPointerDownHandler interface.
 * The SetupGoodsList method initializes and populates the goods list UI.
 * The OnPointerDown method is triggered when the user interacts with the UI.
 * The UpdateSelectArrow method moves the select arrow to this list and updates the goods window.
 */
public class GoodsList_UI : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private Shop_UI shop_UI;
    [SerializeField] private GameObject selectArrow;
    [SerializeField] private Transform goodsSlotParent;
    [SerializeField] private GameObject goodsSlotPrefab;
    [SerializeField] private List<ItemData> goods;

    /// <summary>
    /// Sets up the goods list UI by instantiating goods slots and initializing them with the corresponding goods data.
    /// </summary>
    public void SetupGoodsList()
    {
        for (int i = 0; i < goodsSlotParent.childCount; i++)
        {
            Destroy(goodsSlotParent.GetChild(i).gameObject);
        }

        for (int i = 0; i < goods.Count; i++)
        {
            GoodsSlot_UI goodsSlot_UI = Instantiate(goodsSlotPrefab, goodsSlotParent).GetComponent<GoodsSlot_UI>();

            goodsSlot_UI.SetupGoodsSlot(goods[i]);
        }

        UpdateSelectArrow();
    }

    /// <summary>
    /// Called when the pointer is pressed down on the UI element.
    /// Sets up the goods list.
    /// </summary>
    /// <param name="eventData">The event data associated with the pointer down event.</param>
    public void OnPointerDown(PointerEventData eventData)
    {
        SetupGoodsList();
    }

    /// <summary>
    /// Moves the select arrow to the height of this list and sets up the goods window UI.
    /// If there are goods available, the goods window UI is updated with the first good in the list.
    /// Otherwise, the goods window shows its remind message.
    /// </summary>
    private void UpdateSelectArrow()
    {
        selectArrow.transform.position = new Vector2(selectArrow.transform.position.x, transform.position.y);

        if (goods.Count > 0)
        {
            shop_UI.goodsWindow_UI.SetupGoodsWindow(goods[0]);
        }
        else
            shop_UI.goodsWindow_UI.TurnOnRemindMessage();
    }
}
