// Stand-in for the Unity engine (not rebuilt here): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the game's scripts and the other stubs call.
// EngineHost runs the scene, the frames, the messages, the invokes and the coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Unlike Unity, where a destroyed object's Equals(null) is true, this compares references
		/// only, so only == and != notice destruction.
		/// </summary>
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }

		internal Object CopyFields () { return (Object)MemberwiseClone (); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The cast lets only a GameObject be cloned here; Unity also clones a component and
			// returns the copy's matching component, where this throws InvalidCastException.
			GameObject clone = EngineHost.Clone ((GameObject)original);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { EngineHost.Destroy (obj, t); }
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in EngineHost.scene)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) found.Add ((T)c);
			return found.ToArray ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			EngineHost.scene.Add (this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}
		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// Inactive children and their components are gathered too, while Unity's form without an
		/// argument skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T) found.Add ((T)c);
			foreach (Transform child in transform.children)
				found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in EngineHost.scene)
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		// Reaches every behaviour on an active object, enabled or not, as in Unity.
		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value)
		{
			if (activeInHierarchy)
				foreach (Component c in components.ToArray ())
					if (c is MonoBehaviour) EngineHost.Call ((MonoBehaviour)c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { EngineHost.StartRoutine (this, routine, null); }
		public void StartCoroutine (string methodName) { EngineHost.StartRoutine (this, (IEnumerator)EngineHost.Call (this, methodName, null), methodName); }
		public void StopCoroutine (string methodName) { EngineHost.Stop (t => t.owner == this && t.name == methodName); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { EngineHost.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke () { EngineHost.Stop (t => t.owner == this && t.invoke != null); }
		public void CancelInvoke (string methodName) { EngineHost.Stop (t => t.owner == this && t.invoke == methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	// Translation only: position = parent.position + localPosition; scale and rotation are kept as set.
	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 p = position;
				if (mParent != null) mParent.children.Remove (this);
				mParent = value;
				if (value != null) value.children.Add (this);
				position = p;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public void Translate (Vector3 translation) { position = position + translation; }
	}
}
