/*
 * Serializable record naming a theme pack, its resource and its purchase ID.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ThemePackInfo
{
    public string packName;
    public string resourceName;
    public string purchaseID;
}
