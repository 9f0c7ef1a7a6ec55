// Stand-in for the Unity engine (UnityEngine): WWW downloads over real HTTP, and the textures they bring.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		/// <summary>
		/// Requests here fail after 15 seconds; Unity's WWW sets no timeout of its own.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly Task task;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url, WWWForm form = null)
		{
			url = Redirect(url);
			task = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e) { failure = e.Message; }
			});
		}

		// The setting WWW_REDIRECT ("host=localhost:8090,…") sends those hosts to this machine over http.
		static string Redirect(string url)
		{
			var uri = new Uri(url);
			foreach (string pair in (Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] hostAndTarget = pair.Split('=');
				if (hostAndTarget[0].Trim() == uri.Host) return "http://" + hostAndTarget[1].Trim() + uri.PathAndQuery;
			}
			return url;
		}

		internal void Wait() { task.Wait(); }
		public string error { get { Wait(); return failure; } }
		public byte[] bytes { get { Wait(); return data; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromImage(bytes); } }
		public void Dispose() { Wait(); data = new byte[0]; }
	}

	public enum TextureFormat { RGBA32 }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Object
	{
		Color32[] pixels;
		public int width { get; }
		public int height { get; }
		public int anisoLevel { get; set; } = 1;
		public TextureWrapMode wrapMode { get; set; }
		public bool isReadable { get; private set; } = true;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = true)
		{
			this.width = width;
			this.height = height;
			pixels = new Color32[width * height];
		}

		// The size is read from a PNG or GIF header; other data gives Unity's 8×8 placeholder.
		internal static Texture2D FromImage(byte[] data)
		{
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				return new Texture2D(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			if (data.Length >= 10 && Encoding.ASCII.GetString(data, 0, 3) == "GIF")
				return new Texture2D(data[6] | data[7] << 8, data[8] | data[9] << 8);
			return new Texture2D(8, 8);
		}

		public void SetPixels32(Color32[] colors) { colors.CopyTo(pixels, 0); }

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { isReadable = !makeNoLongerReadable; }
	}
}
