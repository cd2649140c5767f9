// A plain stand-in for the Unity engine, which these machines lack: its objects, components and scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything the engine owns; a destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => $"{name} ({GetType().Name})";

		static bool IsNull(Object o) => o is null || o.destroyed;

		/// <summary>
		/// Clones the original's GameObject with its children and components; references inside the clone
		/// point at the clone, and each UnityEvent starts empty.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var clones = new Dictionary<Object, Object>();
			GameObject.Clone(source, parent, clones).name = source.name + "(Clone)";
			foreach (var component in clones.Values.OfType<Component>())
			{
				Serialization.Remap(component, clones);
			}
			return (T)clones[original];
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			return Engine.sceneObjects.Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
		}
	}

	/// <summary>
	/// A named node of the scene or of an asset, holding its transform and components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene = Engine.inScene;

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			if (inScene)
			{
				Engine.sceneObjects.Add(this);
			}
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			if (activeSelf != value)
			{
				activeSelf = value;
				Engine.Show($"{name} {(value ? "on" : "off")}");
			}
		}

		public T AddComponent<T>() where T : Component => (T)Add(Activator.CreateInstance<T>());

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// This object first, then its children depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			foreach (var child in transform.children)
			{
				if (found != null)
				{
					break;
				}
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (inScene && component is MonoBehaviour behaviour)
			{
				Engine.behaviours.Add(behaviour);
			}
			return component;
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			foreach (var component in source.components.Skip(1))
			{
				clones[component] = copy.Add(component.Copy());
			}
			foreach (var child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform, clones);
			}
			return copy;
		}
	}

	/// <summary>
	/// A part attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;

		public override string ToString() => $"{base.ToString()}: enabled {enabled}";
	}

	/// <summary>
	/// A script: the engine calls its own OnEnable, Start and Update by name (see Engine).
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool onEnableCalled;

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = copy.onEnableCalled = false;
			return copy;
		}
	}

	/// <summary>
	/// An asset made outside any scene.
	/// </summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
	}
}
