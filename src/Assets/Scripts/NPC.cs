/*
 * An NPC with an id; SetHasTalked marks it talked to, and nothing here resets it.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public string npcId;
    public bool hasTalked;

    public void SetHasTalked()
    {
        hasTalked = true;
    }
}
