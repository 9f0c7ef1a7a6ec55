using UnityEngine;

public class AnimationTest : MonoBehaviour {
	public Animator mAnimator;
	public GameObject Puddhgn;
	
	void Start () {
	
	}

	/// <summary>
	/// Debug keys. A, S and D play animations, Q hides the animator object, and W shows it again.
	/// </summary>
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)) {
			mAnimator.Play("Pudding_Push");
		}
		
		if(Input.GetKeyDown(KeyCode.S)) {
			mAnimator.Play("Ink_Left");
		}
		
		if(Input.GetKeyDown(KeyCode.D)) {
			mAnimator.Play("Ink_Right");
		}
		
		if(Input.GetKeyDown(KeyCode.Q)) {
			mAnimator.gameObject.SetActive(false);
		}
		
		if(Input.GetKeyDown(KeyCode.W)) {
			mAnimator.gameObject.SetActive(true);
			mAnimator.Play("ToIdle");
		}
	}
	
	/// <summary>
	/// Enabling this object resets the animator to the idle state, as W does for the animator object.
	/// </summary>
	void OnEnable() {
		mAnimator.Play("ToIdle");
	}
}
