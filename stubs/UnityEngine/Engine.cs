// The Unity stand-in's own class (Unity has none by this name): it does the engine's part for the
// example and the tests — runs frames, presses keys, sets the screen, the network and the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static List<Coroutine> running = new List<Coroutine>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frameCount;

		public static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string activeScene = "WorldMap";
		public static string requestedScene;
		public static bool quitRequested;
		public static int scheduledNotifications;
		public static List<string> played = new List<string>();

		// One frame: Start for new scripts, Update, coroutines, then the frame's Destroy calls.
		public static void Frame()
		{
			frameCount++;
			// Every frame advances game time by exactly 1/30 s, whereas Unity's Time.deltaTime is
			// the measured length of the last frame.
			Time.deltaTime = 1f / 30f;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = GameObject.all.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour mb in scripts)
				if (!mb.started && mb.enabled && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in scripts)
				if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
			foreach (Coroutine c in running.ToArray())
			{
				if (!running.Contains(c) || c.lastFrame == frameCount || Time.time < c.resumeAt) continue;
				(c.routine.Current as WWW)?.Wait();
				Step(c);
			}
			// Destroy here calls no OnDestroy, unlike Unity; when a script alone is destroyed, its
			// coroutines also keep running, where Unity would stop them.
			foreach (Object o in pendingDestroy.ToArray())
				if (o is GameObject go) Remove(go); else if (o is Component comp) { comp.gameObject.components.Remove(comp); comp.destroyed = true; }
			pendingDestroy.Clear();
			keysDown.Clear();
		}

		public static void Frames(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += 1f / 30f) Frame();
		}

		// The key counts as pressed for one frame.
		public static void Key(KeyCode key)
		{
			keysDown.Add(key);
			Frame();
		}

		public static void SetScreen(ScreenOrientation orientation, int width, int height)
		{
			Screen.orientation = orientation;
			Screen.width = width;
			Screen.height = height;
		}

		// Clears the scene and every engine setting, as a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parent == null) Remove(go);
			GameObject.all.Clear();
			running.Clear();
			pendingDestroy.Clear();
			keysDown.Clear();
			played.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			SetScreen(ScreenOrientation.Portrait, 640, 960);
			reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			activeScene = "WorldMap";
			requestedScene = null;
			quitRequested = false;
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) StopAll(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.transform.parent = null;
			GameObject.all.Remove(go);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					// Deactivation only stops the scripts' coroutines; no OnDisable is called,
					// unlike Unity.
					if (nowActive) Wake(mb); else StopAll(mb);
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.coroutines.ToArray()) Stop(c);
		}

		internal static void Stop(Coroutine c)
		{
			running.Remove(c);
			c.owner.coroutines.Remove(c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			owner.coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine to its next yield; an exception ends it and is logged.
		static void Step(Coroutine c)
		{
			c.lastFrame = frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Stop(c); return; }
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		// Calls a Unity message method (Awake, Start, Update, OnEnable) where the script has one.
		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name, 0);
			if (m == null) return;
			try { Invoke(mb, m, null); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// The method of that name and parameter count, public or not, inherited ones included.
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				methods[key] = found;
			}
			return found;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}
}
