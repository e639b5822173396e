using UnityEngine;

/* The Shop_UI script holds the shop's goods window, which the goods lists fill.
 */
public class Shop_UI : MonoBehaviour
{
    public GoodsWindow_UI goodsWindow_UI;
}
