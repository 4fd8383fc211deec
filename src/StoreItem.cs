/*
 * Serializable store product set in the inspector: display fields, per-mode content counts, a
 * private store ID and a UnityEvent that Purchased fires to apply it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class StoreItem : IComparable<StoreItem> 
{
    public StoreItemType type;
    public string name;
    public string description;
    public int charadesAdd;
    public int lottoAdd;
    public int threeAdd;
    public int ratherAdd;
    public Sprite icon;
    [SerializeField]
    private string storeID;
    [SerializeField]
    private UnityEvent action;

    public string StoreID
    {
        get { return storeID; }
    }

    public void Purchased()
    {
        action.Invoke();
    }

    /// <summary>
    /// Example: a GAMEMODE item against a THEME gives -1, so game modes sort first; two items of
    /// the same kind compare by name.
    /// </summary>
    public int CompareTo(StoreItem other)
    {
        if (type == StoreItemType.GAMEMODE)
        {
            if (other.type == StoreItemType.THEME)
            {
                return -1;
            }
            return name.CompareTo(other.name);
        }
        else
        {
            if (other.type == StoreItemType.GAMEMODE)
            {
                return 1;
            }
            else
            {
                return name.CompareTo(other.name);
            }
        }
    }
}
