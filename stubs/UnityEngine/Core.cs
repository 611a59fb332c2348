// Stand-in for the Unity engine (not rebuilt): objects, components, the transform hierarchy,
// messages and coroutines, behaving as Unity documents them for the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool Alive => !destroyed;

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Removes the object (a GameObject with its children) at the end of the frame, t seconds on.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj is null || !obj.Alive) return;
			if (obj.destroyAt == float.MaxValue) Host.pendingDestroy.Add(obj);
			obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
		}

		/// <summary>A live, active copy of a prefab or object, named "Name(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Host.Clone(source, position, rotation);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag in this stub. Unity throws when a tag that is not
		/// defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool isPrefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
			Host.version++;
		}

		public bool active { get => activeSelf; set => SetActive(value); }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Activating wakes (Awake) every behaviour that becomes active for the first time.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf != value) Host.version++;
			activeSelf = value;
			if (value && activeInHierarchy) Host.AwakeTree(this);
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().Where(c => c.Alive).ToArray();
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && c.Alive) return c;
			return null;
		}

		/// <summary>Adds a component; as after Unity's deserialisation, its GUIStyle and array fields are never null.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
				else if (f.GetValue(c) == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			Host.version++;
			if (!Host.loading && !isPrefab && activeInHierarchy) Host.AwakeTree(this);
			return c;
		}

		/// <summary>Calls the method on every component of an active object (any access, 0 or 1 parameter).</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy || !Alive) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Host.Call(c, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Host.objects.Find(o => o.Alive && !o.isPrefab && o.activeInHierarchy && o.name == name);
		public static GameObject FindWithTag(string tag) => Host.objects.Find(o => o.Alive && !o.isPrefab && o.activeInHierarchy && o.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		internal override bool Alive => !destroyed && gameObject != null && gameObject.Alive;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		/// <summary>Copies the state a prefab carries into a clone; references into the copied tree are remapped.</summary>
		internal virtual void CopyTo(Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					f.SetValue(copy, v is Object o && map.TryGetValue(o, out Object mapped) ? mapped : v);
				}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag in this stub. Unity also calls OnEnable or OnDisable when enabled changes,
		/// which this stub does not do.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine at once to its first yield; it then goes on each frame until it ends or its object goes.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			co.Step();
			if (!co.done) Host.coroutines.Add(co);
			return co;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeTime;
		internal int resumeFrame;
		internal Coroutine waitFor;

		internal bool Ready => !done && Host.frame >= resumeFrame && Time.time + 1e-5f >= resumeTime && (waitFor == null || waitFor.done);

		internal void Step()
		{
			try { done = !routine.MoveNext(); }
			catch (Exception e) { done = true; Host.Report(e); }
			if (done) return;
			waitFor = routine.Current as Coroutine;
			resumeFrame = Host.frame + 1;
			resumeTime = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Local position, rotation and scale under a parent; world values are derived from them.</summary>
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				Host.version++;
				position = p; rotation = r;
			}
		}

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 l = parentTransform.rotation.Inverse() * (value - parentTransform.position), s = parentTransform.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : (parentTransform.rotation * localRot).Normalized();
			set => localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value.Normalized();
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(Vector3 eulers) => localRotation = localRot * Quaternion.Euler(eulers);
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		internal override void CopyTo(Component copy, Dictionary<Object, Object> map)
		{
			var t = (Transform)copy;
			t.localPosition = localPosition; t.localRot = localRot; t.localScale = localScale;
		}
	}
}
