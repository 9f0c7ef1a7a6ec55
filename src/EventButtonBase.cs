using UnityEngine;
using System.Collections;

/// <summary>
/// lobi 버튼 base
/// </summary>
public class EventButtonBase : MonoBehaviour {

	protected string startDate;
	protected string endDate;

	protected string remainTime;
	public PopupEventBase   PopupEventBaseScript;
	
	// 이벤트 버튼 등장 level
	protected string mStartShowPopupLevel = "25";
	// Use this for initialization
    protected virtual void Start() {
		SetButtonState();
	}

	/// <summary>
	/// 버튼 상태
	/// </summary>
	public virtual void SetButtonState() {
		bool bActiveButton = CheckShowButton();
		gameObject.SetActive(bActiveButton);
		
		// A coroutine cannot start on an inactive object, hence the activeInHierarchy check.
		// Stopping first keeps repeated calls to one checker.
		if(bActiveButton && gameObject.activeInHierarchy) {
			StopCoroutine("CheckEventTime_Coroutine");
			StartCoroutine("CheckEventTime_Coroutine");
		}
	}
	
	/// <summary>
	/// 코루틴에서 이벤트 시간 체크
	/// </summary>
	protected IEnumerator CheckEventTime_Coroutine() {

		while(true) {
			if(!GameUtility.IsEventTime(startDate,endDate)) {
				// Deactivating the object stops this coroutine, so the button returns only through
				// a new SetButtonState call.
				gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// 버튼 클릭
	/// </summary>
	public void ClickButton() {
		PopupEventBaseScript.ShowPopup();
	}

	/// <summary>
	/// 버튼 보여질것인지?
	/// </summary>
	public bool CheckShowButton() {
		PP_SPECIAL_OFFER popData = PP_GamePlayDatas.GAMEINFOs.SPECIAL_OFFER;
		if(popData!=null) {
			startDate = popData.start_date;
			endDate = popData.end_date;
			remainTime = popData.left_time;
			
			// Both levels are compared as numbers, so the button shows from level 25 on.
			// Convert.ToInt32 turns a null level into 0 and throws on non-numeric text.
			if(GameUtility.IsEventTime(startDate,endDate) && System.Convert.ToInt32(mStartShowPopupLevel) <= System.Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.game_level)) {
				return true;
			}
		}
		return false;
	}
}
