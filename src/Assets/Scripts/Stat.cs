/*
 * A value built from a base plus a list of whole-number modifiers, summed on each GetValue: base
 * 10 with modifiers 5 and -2 gives 13.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Stat
{
    [SerializeField] private int baseValue;
    public List<int> modifiers = new List<int>();

    public int GetValue()
    {
        int finalValue = baseValue;
        foreach (int modifier in modifiers)
        {
            finalValue += modifier;
        }
        return finalValue;
    }

    public void AddModifier(int _modifier)
    {
        modifiers.Add(_modifier);
    }

    public void RemoveModifier(int _modifier)
    {
        // Removes only the first equal value; a value not in the list changes nothing.
        modifiers.Remove(_modifier);
    }
}
