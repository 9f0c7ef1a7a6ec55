/*
 * Shows the booster item buttons on the rank-and-stage popup and opens the buy popup for them.
 * SetItems walks the item list from game data, showing buttons for items that unlock below the
 * current stage and packing them left to right into slots 1 to 4, while hiding the rest. Each
 * BuyItem method first returns the rank popup to the world map, then opens the buy popup naming
 * where it came from and which item.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using cn.sharesdk.unity3d;

public class PP_WorldMap_Popup_RankAndStage_Items : MonoBehaviour {

	public GameObject BT_Item_1_Ladle;
	public GameObject BT_Item_2_Champagne;
	public GameObject BT_Item_3_ColorPot;
	public GameObject BT_Item_4_Whisk;
	public GameObject Img_Plus_1;
	public GameObject Img_Plus_2;
	public GameObject Img_Plus_3;
	public GameObject Img_Plus_4;
	
	public EasyFontTextMesh Label_ItemCount_1;
	public EasyFontTextMesh Label_ItemCount_2;
	public EasyFontTextMesh Label_ItemCount_3;
	public EasyFontTextMesh Label_ItemCount_4;
	public EasyFontTextMesh Label_Add;

	public PP_Popup_RankAndStage mPopup_RankAndStage;
	public WorldMap_Popup_BuyItem mWorldMap_Popup_BuyItem;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	/// <summary>
	/// Slots 1 to 4 sit at x -148, -49.5, 49.5 and 148 on one row at y -180; any other number
	/// leaves the position unchanged.
	/// </summary>
	private void SetItemPos(GameObject go, int itemPos){
		
		if(itemPos == 1){
			go.transform.localPosition = new Vector3(-148, -180f, -2f);
		}else if(itemPos == 2){
			go.transform.localPosition = new Vector3(-49.5f, -180f, -2f);
		}else if(itemPos == 3){
			go.transform.localPosition = new Vector3(49.5f, -180f, -2f);
		}else if(itemPos == 4){
			go.transform.localPosition = new Vector3(148f, -180f, -2f);
		}
	
	}
	
	
	
	
	public void SetItems(int CurrentStageNum){
		int show_item = 0;

		foreach(PP_ITEM data in PP_GamePlayDatas.GAMEINFOs.ITEMINFO.ITEMs){
			
			// Strict less-than: an item unlocking at level 12 stays hidden on stage 12. Example
			// with unlock levels 5, 8, 10, 11, 20 for iid 1 to 5 at stage 12: Ladle in slot 1,
			// Champagne in slot 2, iid 3 skipped, ColorPot in slot 3 at x 49.5, Whisk hidden.
			// int.Parse throws on a non-numeric unlock_level.
			if(int.Parse(data.unlock_level) < CurrentStageNum){
				if(data.iid.Equals("1")){
					show_item++;
					BT_Item_1_Ladle.SetActive(true);
					SetItemPos(BT_Item_1_Ladle, show_item);
				}
				else if(data.iid.Equals("2")){
					show_item++;
					BT_Item_2_Champagne.SetActive(true);
					SetItemPos(BT_Item_2_Champagne, show_item);
				}
				else if(data.iid.Equals("3")){//멈추자
				}
				else if(data.iid.Equals("4")){
					// iid 4 drives the third button and iid 5 the fourth, since iid 3 has no
					// button.
					show_item++;
					BT_Item_3_ColorPot.SetActive(true);
					SetItemPos(BT_Item_3_ColorPot, show_item);
				}
				else if(data.iid.Equals("5")){
					show_item++;
					BT_Item_4_Whisk.SetActive(true);
					SetItemPos(BT_Item_4_Whisk, show_item);
				}
			} else {
				if(data.iid.Equals("1")){
					BT_Item_1_Ladle.SetActive(false);
				}
				else if(data.iid.Equals("2")){
					BT_Item_2_Champagne.SetActive(false);
				}
				else if(data.iid.Equals("3")){//멈추자
				}
				else if(data.iid.Equals("4")){
					BT_Item_3_ColorPot.SetActive(false);
				}
				else if(data.iid.Equals("5")){
					BT_Item_4_Whisk.SetActive(false);
				}
			}
		}
	}
	
	
	
	
	public void BuyItem_Laddle(){
		mPopup_RankAndStage.ReturnWorldMap();
		mWorldMap_Popup_BuyItem.ShowBuyItem("Popup_RankAndStage", "BuyItem_Laddle", WorldMap_Popup_BuyItem.ItemType.Item_1_Ladle);			
	}
	
	public void BuyItem_Champagne(){
		mPopup_RankAndStage.ReturnWorldMap();
		mWorldMap_Popup_BuyItem.ShowBuyItem("Popup_RankAndStage", "BuyItem_Champagne", WorldMap_Popup_BuyItem.ItemType.Item_2_Champagne);			
	}
	
	public void BuyItem_ColorPot(){
		mPopup_RankAndStage.ReturnWorldMap();
		// The buy type follows the iid numbering (Item_4, Item_5), not the button numbering.
		mWorldMap_Popup_BuyItem.ShowBuyItem("Popup_RankAndStage", "BuyItem_ColorPot", WorldMap_Popup_BuyItem.ItemType.Item_4_ColorPot);			
	}
	
	public void BuyItem_Whisk(){
		mPopup_RankAndStage.ReturnWorldMap();
		mWorldMap_Popup_BuyItem.ShowBuyItem("Popup_RankAndStage", "BuyItem_Whisk", WorldMap_Popup_BuyItem.ItemType.Item_5_Whisk);			
	}

}
