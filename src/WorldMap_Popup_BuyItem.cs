using UnityEngine;

/// <summary>
/// A buy popup: ShowBuyItem records the chosen item type, then shows the panel.
/// </summary>
public class WorldMap_Popup_BuyItem : PopupBase {
	public enum ItemType { Item_1_Ladle, Item_2_Champagne, Item_4_ColorPot, Item_5_Whisk }

	public ItemType mItemType;

	public void ShowBuyItem(string goName, string methodName, ItemType itemType) {
		mItemType = itemType;
		ShowPopup();
	}
}
