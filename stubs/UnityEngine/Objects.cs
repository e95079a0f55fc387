// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects are tracked through Engine. Each GameObject registers itself in Engine.objects, and
	/// Destroy only queues a timed entry in Engine.destroys. Changes to activity, enabled state,
	/// components or parents call Engine.Refresh. The destroyed flag makes an object compare equal
	/// to null, as a destroyed Unity object does.
	/// </summary>
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Destroys at the end of the frame, or once the delay has passed.</summary>
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool activeNow;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			activeNow = true;
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		internal bool asset;
		public bool activeInHierarchy { get { return !asset && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { activeSelfFlag = value; Engine.Refresh(this); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.children)
				if ((c = child.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}

		/// <summary>Active objects only, as Unity finds them.</summary>
		public static GameObject Find(string name)
		{
			// This matches only a whole name. Unity's Find also accepts a path with slashes
			// through the hierarchy.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>Calls the method on every script of this object, by reflection; an IEnumerator result starts as a coroutine.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Engine.Invoke(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; if (gameObject != null) Engine.Refresh(gameObject); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledNow;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.stack.Contains(routine)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> waiting;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 localPos, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				// Only world position and rotation are restored here, and localScale is left as it
				// was. Unity's parent setter also keeps the world scale.
				position = p; rotation = r;
				Engine.Refresh(gameObject);
			}
		}
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Translate(Vector3 v) { Translate(v.x, v.y, v.z); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// This looks only at direct children by exact name. Unity's Transform.Find, which
		/// FindChild stands for, also follows slash-separated paths.
		/// </summary>
		public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
