// Stands in for the Unity engine (not rebuilt here): objects, components, transforms and behaviours,
// with only the members that src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			// Only a GameObject can be copied here, and any other Object throws on this cast;
			// Unity's Instantiate also copies components and assets.
			GameObject copy = Copy((GameObject)original, null, map);
			foreach (Component c in map.Values.OfType<Component>()) Relink(c, map);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(o.name);
			g.activeSelf = o.activeSelf;
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			foreach (Component c in o.components.Where(c => !(c is Transform)))
			{
				Component k = c.Clone();
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in o.transform) Copy(t.gameObject, g.transform, map);
			return g;
		}

		// Fields that point into the original's hierarchy point into the copy.
		static void Relink(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v != null && map.TryGetValue(v, out object n)) f.SetValue(c, n);
				}
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// Only a GameObject is destroyed here, and a component passed in is left in place;
			// Unity removes the component.
			if (obj is GameObject g) Engine.doomed.Add((Engine.time + t, g));
		}

		public static void DestroyObject(Object obj, float t = 0) { Destroy(obj, t); }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool destroyed;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition); }
			set { localPosition = up == null ? value : Vector3.Unscale(value - up.position, up.lossyScale); }
		}

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 keep = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = keep;
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add((Engine.time + time, this, methodName)); }

		public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
	}
}
