// Stand-in for the Unity engine (not the engine): objects, components and the scene graph, with
// only the members that the game's scripts call. Engine.cs drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if(aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unity clones any object and adds "(Clone)" to the copy's name. This stub only builds
		/// prefabs loaded from Resources and keeps the prefab's name.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject prefab = original as GameObject;
			if(prefab == null || prefab.builder == null) throw new ArgumentException("Instantiate needs a prefab loaded from Resources");
			Engine.building++;
			GameObject clone;
			try { clone = prefab.builder(); }
			finally { Engine.building--; }
			clone.name = prefab.name;
			Engine.WakeTree(clone);
			return clone;
		}

		public static void Destroy(Object o)
		{
			if(o != null) Engine.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keep;
		internal Func<GameObject> builder;

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		// A prefab asset, loaded from Resources: not in the scene; Instantiate runs its builder.
		internal GameObject(string name, Func<GameObject> builder)
		{
			this.name = name;
			this.builder = builder;
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unlike Unity, activating or deactivating here calls no OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if(activeInHierarchy) Engine.WakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null && activeInHierarchy && Engine.building == 0) Engine.Awake(mb);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach(Component c in components) if(!c.destroyed && c is T) return c as T;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach(Component c in components)
			{
				for(Type t = c.GetType(); t != null; t = t.BaseType)
					if(!c.destroyed && t.Name == type) return c;
			}
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach(Component c in components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				if(m == null || c.destroyed) continue;
				found = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			// Unity logs an error when no component has the method, but this stub throws.
			if(!found) throw new MissingMethodException(name, methodName);
		}

		/// <summary>"A/B/C" finds C whose parent is B whose parent is A; a plain name finds any object so named.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach(GameObject go in Engine.objects)
			{
				// Unity's Find returns only active objects, but this one also returns inactive
				// ones, skipping only destroyed objects.
				if(go.destroyed) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while(i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
				if(i < 0) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public Renderer renderer { get { return gameObject.renderer; } }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if(_parent != null) _parent.children.Remove(this);
				_parent = value;
				if(value != null) value.children.Add(this);
			}
		}

		/// <summary>World position: the parents' positions added up (no rotation or scale).</summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public IEnumerator GetEnumerator()
		{
			return children.Where(c => !c.destroyed).ToList().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(i => i.owner == this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartRoutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
