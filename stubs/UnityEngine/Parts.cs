// Stand-in for Unity's parts (the host, not rebuilt): sprites, sound, animation and the camera keep what they are given; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Renderer : Component {
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioSource : Component {
		public List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}

		public void Play() {
			isPlaying = true;
		}
	}

	public class Animator : Component {
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public class Camera : Component {
		/// <summary>
		/// The first active camera; Unity's main is the one tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				GameObject o = Engine.objects.Find(g => g.activeInHierarchy && g.GetComponent<Camera>());
				return o == null ? null : o.GetComponent<Camera>();
			}
		}
	}
}
