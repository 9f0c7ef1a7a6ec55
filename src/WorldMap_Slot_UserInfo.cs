/*
 * Fills the player-info slot on the world map with rank, score, name and profile picture, and
 * tracks a sent-heart flag for its uid. SetDatas is the entry point. It refreshes the heart icons,
 * starts the SetImg coroutine that downloads the picture, and asks FacebookManager for the name,
 * which arrives in GetUserInfoCallback. SetImg tries GetGIF first, falls back to the downloaded
 * texture, and then builds a sprite over the placeholder face.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using zneGif;

public class WorldMap_Slot_UserInfo : MonoBehaviour {
	public string ImgPath;
	public GameObject Icn_check, Icn_plus;
	public GameObject bg_friendFace;
	public tk2dTextMesh txt_ranking;
	public EasyFontTextMesh txt_name, txt_score;
	private FacebookManager mFacebookManager;

	private string uid;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// rank must parse as an integer; int.Parse throws otherwise, after the image download has
	/// already started.
	/// </summary>
	public void SetDatas(string rank, string score, string _uid) {
		uid = _uid;
		CheckSendHeart(_uid);

		if(mFacebookManager == null) {
			mFacebookManager = GameObject.Find("FacebookManager").GetComponent<FacebookManager>();
		}

		txt_ranking.text = rank;
		txt_score.Text = score;
		txt_name.Text = "Loading..";
		// Started by name, so StopCoroutine("SetImg") can stop it.
		StartCoroutine("SetImg", "https://graph.facebook.com/" + _uid + "/picture?width=50&height=50");

		mFacebookManager.GetUserInfo(_uid, int.Parse(rank), GetUserInfoCallback);
	}

	/// <summary>
	/// Only records the heart locally and swaps the icons; no request is sent, and a uid already
	/// recorded is left as is.
	/// </summary>
	public void SendHeart() {
		if(!PP_PreferenceManager.CheckSendHeart(uid)) {
			PP_PreferenceManager.SetSendHeart(uid);
			if(Icn_check != null) {
				Icn_check.SetActive(true);
			}
			
			if(Icn_plus != null) {
				Icn_plus.SetActive(false);
			}
		}
	}

	public void CheckSendHeart(string uid) {
		bool resultCheck = PP_PreferenceManager.CheckSendHeart(uid);
		
		if(resultCheck) {
			if(Icn_check != null) {
				Icn_check.SetActive(true);
			}
			
			if(Icn_plus != null) {
				Icn_plus.SetActive(false);
			}
		}
		else {
			if(Icn_check != null) {
				Icn_check.SetActive(false);
			}
			
			if(Icn_plus != null) {
				Icn_plus.SetActive(true);
			}
		}
	}

	public void GetUserInfoCallback(int rank, string name) {
		txt_name.Text = name;
	}

	/// <summary>
	/// An empty download leaves the placeholder face showing; www is disposed after either branch.
	/// </summary>
	IEnumerator SetImg(string _imgPath) {
		ImgPath = _imgPath;
		
		WWW www = new WWW(_imgPath);
		yield return www;
		if(www.bytes.Length > 0) {
			Texture2D img2D = GetGIF(www.bytes);

			if(img2D == null) { // gif 파일아닌 경우
				// Bytes that are not a GIF fall back to the texture WWW decodes itself.
				img2D = www.texture;
			}
			img2D.anisoLevel = 0;
			
			img2D.wrapMode = TextureWrapMode.Clamp;
			//다운받은 사진으로 새로운 tk2dSprite 만들고
			tk2dSpriteCollectionSize scs = tk2dSpriteCollectionSize.PixelsPerMeter(1.0f);
			//스프라이트의 사이즈지정
			Rect rect = new Rect(0, 0, img2D.width, img2D.height);
			//센터 Vecter2
			Vector2 center = new Vector2(rect.width/2.0f, rect.height/2.0f);
			//타일스프라이트 생성
			GameObject sp = tk2dSprite.CreateFromTexture(img2D, scs, rect, center);

			// hierarchy 구조에 의해 모든게 날라가니 꼭! 체크하자. 
			// 이미지가 2D로드후 화면에서 사라진 경우. C#코드로 Destroy하는 걸 인스펙터에서 delet키로 진행할 경우 해당 현상 발생하니 주의하자.
			sp.GetComponent<tk2dSprite>().Collection.transform.parent = this.gameObject.transform;

			//스프라이트에 부착
			sp.transform.parent = this.gameObject.transform;
			//이미지 사이즈값
			sp.transform.localScale = new Vector3(1f, 1f, 1f);
			//포지션 값
			sp.transform.localPosition = new Vector3(34f, 81f, -3f);
			//오브젝트 name설정
			sp.name = "Img_MyFace";
			
			// The placeholder is hidden only once the new sprite is in place.
			bg_friendFace.SetActive(false);
		}
		www.Dispose();
	}

	/// <summary>
	/// Decodes the first GIF frame into an RGBA32 texture the size of the logical screen, with
	/// uncovered and transparent-index pixels left at alpha 0; returns null if the loader rejects
	/// the bytes.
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


				// pos reads one palette index per frame pixel in row order, even for transparent
				// ones, while x and y place the rectangle at its screen offset.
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

						// GIF rows run top-down, a texture's pixels bottom-up.
						pixelIndex = (((spriteHeight - 1 - y) * spriteWidth) + x);
						pixels[pixelIndex].r = color.r;
						pixels[pixelIndex].g = color.g;
						pixels[pixelIndex].b = color.b;
						pixels[pixelIndex].a = 255;
					}
				}

				texture.SetPixels32(pixels);
				// The second argument frees the CPU copy, so the texture cannot be read or
				// rewritten afterwards.
				texture.Apply(false, true);
			}
		}


		return texture;
	}
}    
