/*
 * Keeps the diamond balance in PlayerPrefs and tells listeners about every new value; UseDiamonds
 * spends only when the balance covers the cost.
 */
using System;
using UnityEngine;

public class DiamondsManager : Singleton<DiamondsManager>
{
    public event Action<int> diamondCountChanged;

    private const string DiamondCountPrefsKey = "DiamondCount";

    public int DiamondCount
    {
        get { return PlayerPrefs.GetInt(DiamondCountPrefsKey, 0); }
        // Raises the event on every set, even with an unchanged value; PlayerPrefs.Save is not
        // called here.
        set
        {
            PlayerPrefs.SetInt(DiamondCountPrefsKey, value);
            if (diamondCountChanged != null)
                diamondCountChanged(value);
        }
    }

    /// <summary>
    /// With a balance of 5, UseDiamonds(3) leaves 2 and returns true, while UseDiamonds(7) returns
    /// false and leaves 5.
    /// </summary>
    public bool UseDiamonds(int count)
    {
        if (DiamondCount >= count)
        {
            DiamondCount -= count;
            return true;
        }

        return false;
    }
}
