// Stand-in for Unity, the host (not rebuilt): its objects, components and transforms, with only the members that the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool _destroyed;

		public static Object Instantiate(Object original) {
			// This stub accepts only a GameObject and copies none of its children, unlike Unity,
			// which also instantiates components and whole hierarchies.
			return ((GameObject)original).clone();
		}

		public static void Destroy(Object obj) {
			// This stub takes only a GameObject, and a component fails the cast, unlike Unity,
			// which can destroy a single component.
			Engine._destroying.Add((GameObject)obj);
		}

		static bool exists(Object o) {
			return (object)o != null && ! o._destroyed;
		}

		// as in Unity, a destroyed object is equal to null and false
		public static implicit operator bool(Object o) {
			return exists(o);
		}

		public static bool operator ==(Object a, Object b) {
			return exists(a) || exists(b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b) {
			return ! (a == b);
		}
	}

	public class GameObject : Object {
		public string name;
		public int layer;
		public Transform transform = new Transform();
		internal bool _active = true;
		internal List<Component> _components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform._gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get {
				return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		public Collider2D collider2D {
			get {
				return GetComponent<Collider2D>();
			}
		}

		public void SetActive(bool value) {
			_active = value;
		}

		/// <summary>
		/// The transform isn't in this stub's component list, so GetComponent&lt;Transform&gt;()
		/// gives null here, unlike Unity.
		/// </summary>
		public T GetComponent<T>() where T : Component {
			foreach(Component c in _components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType);
			c._gameObject = this;
			_components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		internal GameObject clone() {
			GameObject copy = new GameObject(name + "(Clone)");
			copy.layer = layer;
			copy._active = _active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach(Component c in _components) {
				copy._components.Add(c.cloneTo(copy));
			}
			return copy;
		}
	}

	public enum SendMessageOptions {
		DontRequireReceiver
	}

	public class Component : Object {
		internal GameObject _gameObject;

		public GameObject gameObject {
			get {
				return _gameObject;
			}
		}

		public Transform transform {
			get {
				return _gameObject.transform;
			}
		}

		public Renderer renderer {
			get {
				return GetComponent<Renderer>();
			}
		}

		public Collider2D collider2D {
			get {
				return GetComponent<Collider2D>();
			}
		}

		public T GetComponent<T>() where T : Component {
			return _gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			foreach(Component c in _gameObject._components.ToArray()) {
				c.call(methodName);
			}
		}

		// calls a method that takes nothing by its name, public or not, as Unity calls Start, Update and messages
		internal void call(string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) {
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		internal Component cloneTo(GameObject copy) {
			Component c = (Component)MemberwiseClone();
			c._gameObject = copy;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool _started;

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				Engine._coroutines.Add(routine);
			}
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale {
			get {
				Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		// nothing rotates: a child's position is its parent's position plus the parent's scale times its local position
		public Vector3 position {
			get {
				if (parent == null) {
					return localPosition;
				}
				Vector3 p = parent.position, s = parent.lossyScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 p = parent.position, s = parent.lossyScale;
				localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}
	}
}
