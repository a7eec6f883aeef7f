// Stand-in of the Unity engine (not Unity's code): objects, components and the hierarchy, with only
// the members that the game's scripts and the Player call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		static bool IsNull(Object iObject) { return ReferenceEquals(iObject, null) || iObject.destroyed; }
		public static bool operator ==(Object iA, Object iB) { return IsNull(iA) ? IsNull(iB) : !IsNull(iB) && ReferenceEquals(iA, iB); }
		public static bool operator !=(Object iA, Object iB) { return !(iA == iB); }
		public static implicit operator bool(Object iObject) { return !IsNull(iObject); }
		public override bool Equals(object iOther) { return ReferenceEquals(this, iOther); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object iOriginal)
		{
			GameObject lSource = iOriginal as GameObject ?? ((Component)iOriginal).gameObject;
			var lMap = new Dictionary<Object, Object>();
			GameObject lCopy = Host.Clone(lSource, lMap, null);
			lCopy.name = lSource.name + "(Clone)";
			foreach (Component lComponent in lMap.Values.OfType<Component>()) { Host.Remap(lComponent, lMap); }
			Host.Wake(lCopy);
			return lMap[iOriginal];
		}

		public static Object Instantiate(Object iOriginal, Vector3 iPosition, Quaternion iRotation)
		{
			Object lCopy = Instantiate(iOriginal);
			Transform lTransform = lCopy is GameObject ? ((GameObject)lCopy).transform : ((Component)lCopy).transform;
			lTransform.position = iPosition;
			lTransform.rotation = iRotation;
			return lCopy;
		}

		public static void Destroy(Object iObject) { Destroy(iObject, 0.0f); }
		public static void Destroy(Object iObject, float iDelay) { Host.destroyQueue.Add(new KeyValuePair<Object, float>(iObject, Time.time + iDelay)); }

		public static void DontDestroyOnLoad(Object iTarget)
		{
			GameObject lObject = iTarget as GameObject ?? ((Component)iTarget).gameObject;
			lObject.transform.Root().gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type iType)
		{
			return Host.Live<Component>().FirstOrDefault(c => iType.IsInstanceOfType(c));
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, isPrefab, keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string iName)
		{
			name = iName;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		internal void Attach(Component iComponent) { iComponent.gameObject = this; components.Add(iComponent); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool iValue)
		{
			active = iValue;
			if (iValue) Host.Wake(this);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T lComponent = new T();
			Attach(lComponent);
			Host.Wake(this);
			return lComponent;
		}

		public static GameObject[] FindGameObjectsWithTag(string iTag) { return Host.Live().Where(o => o.tag == iTag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }

		// A copy for Instantiate; components holding their own state copy it as well.
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class HideInInspector : Attribute
	{
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
			}
		}

		internal Transform Root() { return parent == null ? this : parent.Root(); }

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 lLocal = Quaternion.Inverse(parent.rotation) * (value - parent.position), lScale = parent.lossyScale;
				localPosition = new Vector3(lLocal.x / lScale.x, lLocal.y / lScale.y, lLocal.z / lScale.z);
			}
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
	}
}
