/*
 * Fills one friend or ranking slot on the world map and handles its coin-collect and send-heart
 * buttons. SetDatas stores the uid, picks the frame and the coin or life image, names the object
 * after the uid, and asks the buffer manager for the profile picture, which comes back through
 * SetImg. Collecting a coin sends a request. Its response updates the shared friend list and coin
 * total, then chains into SendHeart when no heart is recorded for that uid. Sending a heart goes
 * through FacebookManager, and CompleteFacebook records the result in preferences and refreshes
 * the icons.
 */
using System;
using System.IO;
using UnityEngine;
using zneGif;

public class WorldMap_Friend_slot : MonoBehaviour {
	public GameObject IMG_sendCoin, IMG_sendLife;
	public GameObject BT_Life;
	public GameObject User_Frame, Friend_Frame;
	public GameObject User_Frame_Ranking_bg, Friend_Frame_Ranking_bg;
	public GameObject Friend_face;
	public EasyFontTextMesh Label_Name;
	public GameObject Img_LifeCheck;
	public GameObject Img_Medal_Gold, Img_Medal_Silver, Img_Medal_Bronze;
	public EasyFontTextMesh Label_FriendScore;
	public EasyFontTextMesh Label_Ranking_no;
	public tk2dSlicedSprite Frame;
	private PP_BufferManager mPP_BufferManager;
	private FacebookManager mFacebookManager;

	/// <summary>
	/// Set by either SetDatas overload; every button handler and callback below acts on this uid,
	/// so none should run before a SetDatas call.
	/// </summary>
	private string uid;
	
	/// <summary>
	/// Both managers are found by object name, so the scene needs objects named PP_BufferManager
	/// and FacebookManager, or GetComponent on the null result throws here.
	/// </summary>
	void Awake() {
		if(mPP_BufferManager == null) {
			mPP_BufferManager = GameObject.Find("PP_BufferManager").GetComponent<PP_BufferManager>();
		}

		if(mFacebookManager == null) {
			mFacebookManager = GameObject.Find("FacebookManager").GetComponent<FacebookManager>();
		}
	}
	
	public void Click_CollectCoin() {
		Protocol_Collect_Friend_Bonus.Request(uid, this.gameObject.name, string.Empty);
	}
	
	/// <summary>
	/// The three AI uids open the invite popup instead of sending. A real uid sends only when
	/// preferences hold no heart for it; otherwise nothing happens.
	/// </summary>
	public void SendHeart() {
		if(uid.Equals("AI_1")) {
			GameObject.Find("Popup_InviteFriends").GetComponent<PP_Popup_InviteFriends>().ShowPopup();
		}
		else if(uid.Equals("AI_2")) {
			GameObject.Find("Popup_InviteFriends").GetComponent<PP_Popup_InviteFriends>().ShowPopup();
		}
		else if(uid.Equals("AI_3")) {
			GameObject.Find("Popup_InviteFriends").GetComponent<PP_Popup_InviteFriends>().ShowPopup();
		}
		else if(!PP_PreferenceManager.CheckSendHeart(uid)) {
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().ShowLoading(false);
			SendHeartNetwork();
		}	
	}

	/// <summary>
	/// Handles the reply to Click_CollectCoin. It sets this friend's waiting field to "-1" in the
	/// shared list, so a later SetDatas shows the life image rather than the coin, since only "0"
	/// shows the coin.
	/// </summary>
	public void Protocol_Collect_Friend_Bonus_Response(SOLITAIRE_Collect_Friend_Bonus xmlSOLITAIRE_Collect_Friend_Bonus) {
		PP_SoundManager.PlaySound_GetCoin();
		IMG_sendCoin.SetActive(false);
		IMG_sendLife.SetActive(true);
		for(int i=0; i<PP_GamePlayDatas.GAMEINFOs.FRIENDSINFO.FRIENDSs.Length; i++) {
			if(PP_GamePlayDatas.GAMEINFOs.FRIENDSINFO.FRIENDSs[i].uid.Equals(uid)) {
				PP_GamePlayDatas.GAMEINFOs.FRIENDSINFO.FRIENDSs[i].waiting = "-1";

				break;
			}
		}

		// Coin is kept as a string, so it is parsed, added and written back; e.g. coin "120" with
		// reward "30" becomes "150". A non-numeric value makes Convert.ToInt32 throw.
		PP_GamePlayDatas.GAMEINFOs.coin = (Convert.ToInt32(PP_GamePlayDatas.GAMEINFOs.coin) + Convert.ToInt32(xmlSOLITAIRE_Collect_Friend_Bonus.collect_reward)).ToString();
		GameObject.Find("CoinBox").GetComponent<PP_UI_Coin>().ResetCount();

		// The heart state is read before CheckSendHeart refreshes the icons; if no heart was sent
		// yet the flow continues into SendHeart, otherwise the loading overlay is hidden.
		bool resultCheck = PP_PreferenceManager.CheckSendHeart(uid);
		CheckSendHeart(uid);
		if(!resultCheck) {
			SendHeart();
		}
		else {
			GameObject.Find("PP_SceneManager").GetComponent<PP_SceneManager>().HideLoading();
		}
	}
	
	/// <summary>
	/// Friend-list variant. The player's own entry gets the user frame and no life image; for
	/// others, waiting "0" shows the collect-coin image and any other value shows the life image
	/// with the heart icons refreshed.
	/// </summary>
	public void SetDatas(PP_FRIENDS data, int rank) {
		uid = data.uid;
		//프레임만 먼저 보여준다.
		if(data.uid.Equals(PP_GamePlayDatas.MyFBID)) {
			this.Frame.SetSprite("frame_user");

			IMG_sendLife.SetActive(false);
		}
		else {
			this.Frame.SetSprite("frame_friend");

			if(data.waiting.Equals("0")) {
				IMG_sendCoin.SetActive(true);
				IMG_sendLife.SetActive(false);
			}
			else {
				IMG_sendCoin.SetActive(false);
				IMG_sendLife.SetActive(true);
				CheckSendHeart(data.uid);
			}
		}

		// CompleteFacebook looks for the RankItem prefix in this name to tell ranking slots apart.
		this.gameObject.name = "FriendItem_" + uid;
		Label_Ranking_no.Text = rank.ToString();
		// The picture arrives later through SetImg.
		mPP_BufferManager.GetImg("https://graph.facebook.com/" + data.uid + "/picture?width=50&height=50", data.uid, SetImg);

		// Names longer than six characters are cut to six plus a period, e.g. "Christopher"
		// becomes "Christ.".
		if(data.fb_fname.Length > 6) {
			data.fb_fname = data.fb_fname.Substring(0, 6) + ".";
		}
		
		Label_Name.Text = data.fb_fname;

		// Null-checked because the friend list shows no score and this label may be left
		// unassigned.
		if(Label_FriendScore != null) {
			Label_FriendScore.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Ranking variant. Every other player gets the life image, never the coin image, and the name
	/// and picture come from SetDatasFromFBID. Label_FriendScore is used without a null check here,
	/// so ranking slots need it assigned.
	/// </summary>
	public void SetDatas(PP_RANK data, int rank) {
		uid = data.uid;
		//프레임만 먼저 보여준다.
		if(data.uid.Equals(PP_GamePlayDatas.MyFBID)) {
			IMG_sendLife.SetActive(false);

			this.Frame.SetSprite("frame_user");
		}
		else {
			this.Frame.SetSprite("frame_friend");

			IMG_sendCoin.SetActive(false);
			IMG_sendLife.SetActive(true);

			CheckSendHeart(data.uid);
		}

		this.gameObject.name = "RankItem_" + uid;
		Label_Ranking_no.Text = rank.ToString();

		SetDatasFromFBID(data.uid, rank);
		
		Label_FriendScore.Text = data.best_score;
		Label_FriendScore.gameObject.SetActive(true);
	}

	/// <summary>
	/// The three AI uids get a fixed name, a dummy face sprite and a 0.78 scale. Any other uid
	/// shows the add-friend sprite at scale 1 while its picture loads. It takes its name from the
	/// preferences cache, or, when that returns "-1", from a FacebookManager lookup that answers in
	/// GetUserInfoCallback.
	/// </summary>
	public void SetDatasFromFBID(string fbID, int rank) {

		tk2dSprite sprComponent = Friend_face.GetComponent<tk2dSprite>();

		if(fbID.Equals("AI_1")) {
			Label_Name.Text = "Pete";
			Friend_face.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);

			if(sprComponent != null) {
				sprComponent.SetSprite("dummyFriend001");
			}
		}
		else if(fbID.Equals("AI_2")) {
			Label_Name.Text = "Andrew";
			Friend_face.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);

			if(sprComponent != null) {
				sprComponent.SetSprite("dummyFriend002");
			}
		}
		else if(fbID.Equals("AI_3")) {
			Label_Name.Text = "Doug";
			Friend_face.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);

			if(sprComponent != null) {
				sprComponent.SetSprite("dummyFriend003");
			}
		}
		else {
			Friend_face.transform.localScale = new Vector3(1f, 1f, 1f);
			if(sprComponent != null) {
				sprComponent.SetSprite("bg_addFriend");
			}

			Label_Name.Text = "Loading..";
			mPP_BufferManager.GetImg("https://graph.facebook.com/" + fbID + "/picture?width=50&height=50", fbID, SetImg);

			string fbName = PP_PreferenceManager.GetFacebookName(fbID);

			// Truncation runs before the "-1" test; "-1" is only two characters, so the test still
			// sees it unchanged.
			if(fbName.Length > 6) {
				fbName = fbName.Substring(0, 6) + ".";
			}

			if(fbName.Equals("-1")) {
				mFacebookManager.GetUserInfo(fbID, rank, GetUserInfoCallback);
			}
			else {
				Label_Name.Text = fbName;
			}
		}
	}

	/// <summary>
	/// The full name is cached under the uid before it is truncated for display; the rank argument
	/// is not used.
	/// </summary>
	public void GetUserInfoCallback(int rank, string name) {
		PP_PreferenceManager.SetFacebookName(uid, name);

		if(name.Length > 6) {
			name = name.Substring(0, 6) + ".";
		}

		Label_Name.Text = name;
	}

	public void SetName(string name) {

	}

	/// <summary>
	/// A null texture leaves the placeholder face visible. Otherwise the texture becomes a new
	/// sprite placed over the face, and the placeholder is hidden.
	/// </summary>
	void SetImg(Texture2D img2D) {
		if(img2D != null) {
			try {
				img2D.anisoLevel = 0;
				img2D.wrapMode = TextureWrapMode.Clamp;
				//다운받은 사진으로 새로운 tk2dSprite 만들고
				tk2dSpriteCollectionSize scs = tk2dSpriteCollectionSize.ForTk2dCamera();
				//스프라이트의 사이즈지정
				Rect rect = new Rect(0, 0, img2D.width, img2D.height);
				//센터 Vecter2
				Vector2 center = new Vector2(rect.width/2.0f, rect.height/2.0f);
				//타일스프라이트 생성
				GameObject sp = tk2dSprite.CreateFromTexture(img2D, scs, rect, center);

				// Both the sprite and the collection object created for it are parented to the
				// slot, so destroying the slot destroys them too.
				sp.GetComponent<tk2dSprite>().Collection.transform.parent = this.gameObject.transform;

				//스프라이트에 부착
				sp.transform.parent = this.gameObject.transform;
				//이미지 사이즈값
				sp.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);
				//포지션 값
				sp.transform.localPosition = new Vector3(31.4f, 75.6f, -0.1f);
				//오브젝트 name설정
				sp.name = "Img_MyFace";
				//오브젝트 Layer 설정
				sp.layer = LayerMask.NameToLayer("UI");

				Friend_face.SetActive(false);
			}
			catch(Exception) {
			}
		}
		else {
			Friend_face.SetActive(true);
		}
	}
	
	void SendHeartNetwork() {
		GameObject.Find("FacebookManager").GetComponent<FacebookManager>().SendHeartAppRequest(new string[]{uid}, this.gameObject.name);
	}

	/// <summary>
	/// Records the heart for this uid, so CheckSendHeart and SendHeart treat it as sent. Ranking
	/// slots, recognised by the RankItem prefix from SetDatas, also make the ranking board reset
	/// its friends.
	/// </summary>
	public void CompleteFacebook() {
		PP_PreferenceManager.SetSendHeart(uid);
		if(Img_LifeCheck != null) {
			Img_LifeCheck.SetActive(true);
		}
		
		if(BT_Life != null) {
			BT_Life.SetActive(false);
		}

		if(this.gameObject.name.IndexOf("RankItem") > -1) {
			GameObject.Find("PP_WorldMap_Ranking_Board").GetComponent<PP_WorldMap_Ranking_Board>().ResetFriend();
		}
	}

	/// <summary>
	/// Shows the check icon and hides the life button when preferences record a heart for the uid,
	/// and the reverse otherwise; either object may be unassigned.
	/// </summary>
	public void CheckSendHeart(string uid) {
		bool resultCheck = PP_PreferenceManager.CheckSendHeart(uid);
		if(resultCheck) {
			if(Img_LifeCheck != null) {
				Img_LifeCheck.SetActive(true);
			}
			
			if(BT_Life != null) {
				BT_Life.SetActive(false);
			}
		}
		else {
			if(Img_LifeCheck != null) {
				Img_LifeCheck.SetActive(false);
			}
			
			if(BT_Life != null) {
				BT_Life.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Decodes only the first GIF frame into an RGBA32 texture the size of the logical screen, or
	/// returns null when the loader rejects the bytes.
	/// </summary>
	Texture2D GetGIF(byte[] bytes) {
		Texture2D texture = null;


		using (MemoryStream ms = new MemoryStream(bytes)) {
			zneGif.Loader loader = new zneGif.Loader();
			if (loader.Load(ms)) 
			{
				Frame frame = loader._frames[0];

				//Frame Header
				int spriteWidth = loader._logical_screen_desc.image_width;
				int spriteHeight = loader._logical_screen_desc.image_height;
				texture = new Texture2D(spriteWidth, spriteHeight, TextureFormat.RGBA32, false);
				zneGif.Color[] color_table = null;

				// The frame's own palette is used over the global one when its flag is set.
				if (frame._image.desc.local_color_table_flag) 
				{
					color_table = frame._image.desc.local_color_table;
				}
				else 
				{
					color_table = loader._global_color_table;
				}

				// Start fully transparent so screen areas the frame does not cover stay clear.
				Color32[] pixels = new Color32[spriteWidth * spriteHeight];
				for(int i=0; i<pixels.Length; i++)
				{
					pixels[i].a = 0;
				}

				int pixelIndex = 0;

				int left = frame._image.desc.image_left;
				int top = frame._image.desc.image_top;
				int width = frame._image.desc.image_width;
				int height = frame._image.desc.image_height;

				int pos = 0;

				bool transparent = frame._GCE_data.transparent_color_flag;
				int  transparentIndex = frame._GCE_data.transparent_color;

				// Walks the frame rectangle at its offset on the screen. pos advances one palette
				// index per pixel in row order, including pixels skipped as transparent.
				for (int y = top; y < top + height; y++)
				{
					for (int x = left; x < left + width; x++) 
					{
						int index = frame._image.data[pos++];

						if (transparent &&
							transparentIndex == index)
						{
							continue;
						}

						zneGif.Color color = color_table[index];

						// Row-major index into the full logical screen, whose GIF rows run top-down and
						// texture rows bottom-up. For example, x=3, y=2 on a 50×50 image gives 2353.
						pixelIndex = (((spriteHeight - 1 - y) * spriteWidth) + x);
						pixels[pixelIndex].r = color.r;
						pixels[pixelIndex].g = color.g;
						pixels[pixelIndex].b = color.b;
						pixels[pixelIndex].a = 255;
					}
				}

				texture.SetPixels32(pixels);
				// Uploads without mipmaps; the texture stays readable.
				texture.Apply(false);
			}
		}


		return texture;
	}
}
