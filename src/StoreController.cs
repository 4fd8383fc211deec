/*
 * Builds the store screen and its purchase callbacks. Awake sorts the inspector list so game modes
 * come before theme packs, each group by name. Start maps every store ID to a callback. An item
 * whose ID already has a PlayerPrefs key is applied at once and gets a callback that reapplies it.
 * Any other item gets a store row plus a callback that applies it, hides the row and counts the
 * purchase. The map goes to Purchaser.Initialize; two items sharing a store ID make Dictionary.Add
 * throw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StoreController : MonoBehaviour
{
    public RectTransform contentWindow;
    public GameObject storeItemPrefab;

    public List<StoreItem> activeStoreItems;

    private void Awake()
    {
        activeStoreItems.Sort();
    }

    private void Start()
    {
        Dictionary<string, UnityEngine.Events.UnityAction> productIDs = new Dictionary<string, UnityEngine.Events.UnityAction>();

        foreach (StoreItem si in activeStoreItems)
        {
            if (PlayerPrefs.HasKey(si.StoreID))
            {
                si.Purchased();
                productIDs.Add(si.StoreID, () =>
                    {
                        si.Purchased();
                    });
            }
            else
            {
                GameObject storeItem = CreateStoreItem(si);
                productIDs.Add(si.StoreID, () =>
                    {
                        si.Purchased();
                        storeItem.SetActive(false);
                        FirebaseConnector.madePurchases++;
                    });
            }
        }

        Purchaser.Instance.Initialize(productIDs);
    }

    private GameObject CreateStoreItem(StoreItem si)
    {
        GameObject go = Instantiate(storeItemPrefab, contentWindow);
        StoreItemPrefab sip = go.GetComponent<StoreItemPrefab>();
        sip.SetUp(si);
        return go;
    }

    public void AddThemePack(string storeId)
    {
        PlayerPrefs.SetInt(storeId, 1);
        PlayerPrefs.Save();
    }

}
