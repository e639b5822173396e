/*
 * A candle with an id; CandleActivate sparks it, and nothing here unsparks it.
 */
using UnityEngine;

public class Candle : MonoBehaviour
{
    public string candleId;
    public bool isSparked;

    public void CandleActivate()
    {
        isSparked = true;
    }
}
