using UnityEngine;

public class ItemEffect : ScriptableObject
{
}
