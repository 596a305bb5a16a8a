// Stand-in for Unity, the host (not rebuilt): the frame loop that the host calls, time, keys, levels and the log.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Engine {
		// the scene's objects, in the order they were made
		public static List<GameObject> objects = new List<GameObject>();
		// the host builds level N, as Unity loads scene N
		public static Action<int> buildLevel;
		public static bool running = true;

		internal static List<GameObject> _destroying = new List<GameObject>();
		internal static List<IEnumerator> _coroutines = new List<IEnumerator>();
		internal static int _levelToLoad = -1;

		public static void frame(float step) {
			Time._step = step;
			foreach(MonoBehaviour b in behaviours()) {
				if (! b._started) {
					b._started = true;
					b.call("Start");
				}
			}
			foreach(MonoBehaviour b in behaviours()) {
				if (b._started) {
					b.call("Update");
				}
			}
			// Every routine resumes each frame, whatever it yielded; Unity would wait on a yielded
			// WaitForSeconds.
			foreach(IEnumerator routine in _coroutines.ToArray()) {
				if (! routine.MoveNext()) {
					_coroutines.Remove(routine);
				}
			}
			foreach(GameObject o in _destroying) {
				destroy(o);
			}
			_destroying.Clear();
			if (_levelToLoad >= 0) {
				foreach(GameObject o in objects.ToArray()) {
					destroy(o);
				}
				Application.loadedLevel = _levelToLoad;
				_levelToLoad = -1;
				buildLevel(Application.loadedLevel);
			}
			Input.pressed.Clear();
		}

		static List<MonoBehaviour> behaviours() {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach(GameObject o in objects) {
				if (o.activeInHierarchy) {
					foreach(Component c in o._components) {
						if (c is MonoBehaviour) {
							all.Add((MonoBehaviour)c);
						}
					}
				}
			}
			return all;
		}

		static void destroy(GameObject o) {
			objects.Remove(o);
			o._destroyed = true;
			o.transform._destroyed = true;
			foreach(Component c in o._components) {
				c._destroyed = true;
			}
		}
	}

	public static class Time {
		internal static float _step;
		static System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();

		public static float timeScale = 1;

		public static float deltaTime {
			get {
				return _step * timeScale;
			}
		}

		/// <summary>
		/// Unsmoothed here, unlike Unity's.
		/// </summary>
		public static float smoothDeltaTime {
			get {
				return deltaTime;
			}
		}

		public static float realtimeSinceStartup {
			get {
				return (float)_clock.Elapsed.TotalSeconds;
			}
		}
	}

	public enum KeyCode {
		UpArrow,
		RightArrow,
		DownArrow,
		LeftArrow
	}

	public static class Input {
		// the keys that the host presses for one frame, and the keys it holds down
		public static List<KeyCode> pressed = new List<KeyCode>();
		public static List<KeyCode> held = new List<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(key);
		}

		public static bool GetKey(KeyCode key) {
			return pressed.Contains(key) || held.Contains(key);
		}
	}

	public static class Application {
		public static int loadedLevel;

		// the level is loaded at the end of the frame
		public static void LoadLevel(int index) {
			Engine._levelToLoad = index;
		}

		public static void Quit() {
			Engine.running = false;
		}
	}

	public static class Debug {
		// Unity's log, not the game's screen
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}
}
