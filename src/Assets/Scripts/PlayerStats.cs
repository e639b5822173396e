public class PlayerStats : CharacterStats
{
    // Alive again, at the closest sparked candle when there is one
    public void RevivePlayerByCandle()
    {
        isDead = false;

        Candle candle = GameManager.instance.FindClosestCandle(transform.position);
        if (candle != null) transform.position = candle.transform.position;
    }
}
