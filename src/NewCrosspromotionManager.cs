using UnityEngine;

/// <summary>
/// Cross promotion is an ad service and is not part of this project: its set-up only marks itself done.
/// </summary>
public class NewCrosspromotionManager : Singleton<NewCrosspromotionManager> {
	public GameObject SmallIcon;
	public bool isCrossPromotionSuceess = false;

	public GameObject GetSmallIcon() {
		return SmallIcon;
	}

	public void Managed_Start() {
		isCrossPromotionSuceess = true;
	}
}
