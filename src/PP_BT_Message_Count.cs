/*
 * Shows how many messages the global game data holds, and switches the message button's image and
 * animation depending on whether that count is zero.
 */
using UnityEngine;

public class PP_BT_Message_Count : MonoBehaviour {

	public BT_message mBT_message;

	public Animator Bt_Messgae_Animator;

	// Use this for initialization
	void Start () 
	{
		SetTextLabel();
	}
	
	// Update is called once per frame
	void Update () 
	{	
	
	}

	public tk2dTextMesh mLabel;
	public void SetTextLabel()
	{
		// Any exception while reading the message list, such as a missing list, makes the label
		// read "0".
		try
		{
			mLabel.text = PP_GamePlayDatas.GAMEINFOs.MESSAGEINFO.MESSAGEs.Length.ToString();
		}
		catch(System.Exception)
		{
			mLabel.text = "0";

		}


		// The branch tests the label text, so the button's state always matches what the label
		// shows.
		if(!mLabel.text.Equals("0")){
			mBT_message.SetActiveImg(true);
			Bt_Messgae_Animator.enabled = true;
			Bt_Messgae_Animator.Play("PangPang");
		}
		else{
			mBT_message.SetActiveImg(false);
			Bt_Messgae_Animator.Play("Idle");
			Bt_Messgae_Animator.enabled = false;
		}
	}
	
}
