/*
 * When the class is first used, the server starts in-process on a local port chosen by the system.
 * WWW_REDIRECT sends both the analytics and the Graph host to that server, and ANALYTICS_LOG names
 * a temporary file. Go, Child, Script, Shown and Text search under the root that StartMap stores,
 * so they need StartMap first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the world map through the example's scene builder, against the server stand-in run in-process.
public abstract class WorldMapTest {
	protected static readonly string AnalyticsLog = Path.GetTempFileName();
	static readonly string ServerUrl = StartServer();
	protected GameObject root;

	static string StartServer() {
		var app = StandInServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
		app.StartAsync().Wait();
		// Binding to port 0 lets the system choose the port, so the real authority is read back
		// from Urls.
		string host = new Uri(app.Urls.First()).Authority;
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "analytics.example=" + host + ",graph.facebook.com=" + host);
		Environment.SetEnvironmentVariable("ANALYTICS_LOG", AnalyticsLog);
		return "http://" + host + "/";
	}

	protected void StartMap(bool facebook = false, bool landscape = false, Action<PP_GAMEINFO> data = null) {
		StaticSet.SERVER_URL = ServerUrl;
		root = WorldMapScene.Start(facebook, landscape);
		// Runs after the scene is built and before any frames, so changes to GAMEINFOs are in
		// place when the map first updates.
		data?.Invoke(PP_GamePlayDatas.GAMEINFOs);
		Engine.Frames(1f);
	}

	// An object of the scene by its name, or by a path of names such as "PopUp_Coin/Switch"; hidden ones too.
	protected GameObject Go(string path) {
		string[] names = path.Split('/');
		// The first name is searched anywhere under root, inactive objects included. Each later
		// name must be a direct child of the one before, and First throws if one is missing.
		return Child(root.GetComponentsInChildren<Transform>(true).First(x => x.name == names[0]).gameObject, string.Join("/", names.Skip(1)));
	}

	protected static GameObject Child(GameObject parent, string path) {
		Transform t = parent.transform;
		foreach(string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
			t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == name);
		}
		return t.gameObject;
	}

	protected T Script<T>(string path) where T : class {
		return Go(path).GetComponent<T>();
	}

	protected bool Shown(string path) {
		// activeSelf counts an object as shown even when a parent is hidden.
		return Go(path).activeSelf;
	}

	protected string Text(string path) {
		return Script<EasyFontTextMesh>(path).Text;
	}

	protected static PP_FRIENDS Friend(string uid, string name, string level, string stars, string waiting = "1") {
		return new PP_FRIENDS { uid = uid, fb_fname = name, game_level = level, star_point = stars, waiting = waiting };
	}
}
