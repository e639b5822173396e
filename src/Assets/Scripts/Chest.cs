/*
 * A chest with an id; ChestOpened marks it opened, and nothing here closes it.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
    public string chestId;
    public bool isOpened;

    public void ChestOpened()
    {
        isOpened = true;
    }
}
