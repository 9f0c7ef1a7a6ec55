using UnityEngine;

namespace Dorteria.GDPR {
	/// <summary>
	/// The privacy policy popup shows until the player agrees to it.
	/// </summary>
	public class PopupDorteriaGDPR : PopupBase {
		public static PopupDorteriaGDPR Instance;

		const string AgreedKey = "GDPR_Agreed";

		void Awake() {
			Instance = this;
		}

		public void ShowPrivacyPolicyPopup() {
			if(PlayerPrefs.GetInt(AgreedKey, 0) == 0) {
				ShowPopup();
			}
		}

		public override void Click_OK() {
			PlayerPrefs.SetInt(AgreedKey, 1);
			base.Click_OK();
		}
	}
}
