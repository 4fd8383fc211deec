/*
 * Fills one store row from a StoreItem and wires its buttons: info shows a native alert with the
 * description, and purchase asks Purchaser to buy the item's store ID. The type label and price
 * come from the item's type alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemPrefab : MonoBehaviour
{
    public Text nameText;
    public Text priceText;
    public Text typeText;

    public Button info;
    public Button purchase;
    public Image background;
    public Image icon;

    StoreItem item;

    public void SetUp(StoreItem si)
    {
        item = si;
        typeText.text = si.type == StoreItemType.GAMEMODE ? "GAME MODE" : "THEME PACK";
        nameText.text = si.name;
        priceText.text = si.type == StoreItemType.GAMEMODE ? "1.99 USD" : "0.99 USD";
        info.onClick.AddListener(OnButtonClick);
        icon.sprite = si.icon;
        // Theme packs get a green background with black text; game-mode rows keep the prefab's
        // colours.
        if (si.type == StoreItemType.THEME)
        {
            background.color = new Color(106.0f/255.0f, 219.0f/255.0f, 109.0f/255.0f);
            nameText.color = Color.black;
            priceText.color = Color.black;
            typeText.color = Color.black;
        }

        purchase.onClick.AddListener(() =>
        {
            Purchaser.Instance.BuyNonConsumable(item.StoreID);
        });
    }

    public void OnButtonClick()
    {
        string popUpMessage = item.description;
        // Theme packs append their content counts after a blank line, such as "Charades Added:
        // 10", then lottery, three in five and would you rather.
        if (item.type == StoreItemType.THEME)
        {
            popUpMessage += "\n\n";
            popUpMessage += "Charades Added: " + item.charadesAdd.ToString() + "\n";
            popUpMessage += "Lottery Added: " + item.lottoAdd.ToString() + "\n";
            popUpMessage += "3 in 5 Added: " + item.threeAdd.ToString() + "\n";
            popUpMessage += "WYR Added: " + item.ratherAdd.ToString() + "\n";
            
        }
        NPBinding.UI.ShowAlertDialogWithSingleButton(item.name, popUpMessage, "Okay");
    }
}
