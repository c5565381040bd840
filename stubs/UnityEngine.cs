// Stand-in for the Unity engine (UnityEngine with SceneManagement, UI and EventSystems): objects, the player loop, audio, resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Directory.GetCurrentDirectory();
		public static int targetFrameRate;
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// A fixed step of one sixtieth of a second in this stub, unlike Unity, where deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime = 1f / 60;
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public class AudioClip {
		public string name;
	}

	public static class Resources {
		// A clip named after the file, when a file of that name (any extension) is under Resources/ beside the program.
		public static T Load<T>(string path) where T : AudioClip, new(){
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var name = Path.GetFileName(path);
			return Directory.Exists(dir) && Directory.GetFiles(dir, name + ".*").Length > 0 ? new T { name = name } : null;
		}
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds(float seconds){ until = Time.time + seconds; }
	}

	public class GameObject {
		// The objects of the loaded scenes, in the order they were made.
		public static List<GameObject> loaded = new List<GameObject>();
		public string name;
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){ this.name = name; loaded.Add(this); }

		public static GameObject Find(string name) => loaded.FirstOrDefault(o => o.activeSelf && o.name == name);

		public void SetActive(bool value){ activeSelf = value; }

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new(){
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// This stub finds only public methods and skips components without one, unlike Unity,
		/// which also calls non-public methods and by default logs an error when no component takes
		/// the message.
		/// </summary>
		public void SendMessage(string methodName, object value){
			foreach (var component in components.ToList()){
				component.GetType().GetMethod(methodName)?.Invoke(component, new[] { value });
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class AudioSource : Component {
		// The speaker's stand-in.
		public void PlayOneShot(AudioClip clip){ Console.WriteLine("play " + clip.name); }
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;
		List<IEnumerator> routines = new List<IEnumerator>();

		internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void StartCoroutine(string methodName){
			var routine = (IEnumerator)Call(methodName);
			if (routine.MoveNext()){ routines.Add(routine); }
		}

		internal void Resume(){
			foreach (var routine in routines.ToList()){
				if (routine.Current is WaitForSeconds wait && Time.time < wait.until){ continue; }
				if (!routine.MoveNext()){ routines.Remove(routine); }
			}
		}

		public static void DontDestroyOnLoad(GameObject target){ target.kept = true; }
	}

	// The host's player loop: one call runs one frame.
	public static class PlayerLoop {
		static List<MonoBehaviour> Behaviours() => GameObject.loaded.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		public static void RunFrame(){
			// Awake runs at the next frame in this stub, unlike Unity, which calls it during
			// AddComponent on an active object.
			foreach (var b in Behaviours().Where(b => !b.awake)){ b.awake = true; b.Call("Awake"); }
			foreach (var b in Behaviours().Where(b => !b.started)){ b.started = true; b.Call("Start"); }
			foreach (var b in Behaviours()){ b.Call("Update"); }
			foreach (var b in Behaviours()){ b.Resume(); }
			Time.time += Time.deltaTime;
			InputSystem.ButtonControl.EndFrame();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static string activeScene = "";

		/// <summary>
		/// The scene changes at once in this stub, unlike Unity, where LoadScene completes at the
		/// next frame.
		/// </summary>
		public static void LoadScene(string sceneName){
			GameObject.loaded.RemoveAll(o => !o.kept);
			activeScene = sceneName;
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.EventSystems;

	public class Image : Component {
		public Color color = new Color(1f, 1f, 1f, 1f);
		// The screen rectangle it covers (its RectTransform's stand-in).
		public Rect rect;
	}

	public class GraphicRaycaster : Component {
		// Every active object whose Image covers the point, topmost (last made) first.
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList){
			foreach (var o in Enumerable.Reverse(GameObject.loaded)){
				var image = o.GetComponent<Image>();
				if (o.activeSelf && image != null && image.rect.Contains(eventData.position)){
					resultAppendList.Add(new RaycastResult { gameObject = o });
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Component {}

	public class PointerEventData {
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem){}
	}

	public struct RaycastResult {
		public GameObject gameObject;
	}
}
