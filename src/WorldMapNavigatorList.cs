using System;
using UnityEngine;

/// <summary>
/// Hides the navigator list at start, then calls onEnd right away.
/// </summary>
public class WorldMapNavigatorList : Singleton<WorldMapNavigatorList> {
	public GameObject List;

	public void ManagedStart(Action onEnd) {
		List.SetActive(false);
		onEnd();
	}
}
