// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain in-memory scene with no engine loop. The host (the example
// or a test) adds components and sends Start, Update and the other messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Copies a GameObject with its children and components. Public and [SerializeField] fields
		/// are copied, as the engine serializes them; references into the original's hierarchy point
		/// at the copy's own parts.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CloneObject(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, copies);
			}
			copy.transform.position = position;
			return copy;
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(clone);
				copies[component] = clone;
			}
			foreach (Transform child in source.transform)
				CloneObject(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
					object value = field.GetValue(source);
					Object reference = value as Object;
					if (reference != null && copies.ContainsKey(reference)) value = copies[reference];
					field.SetValue(copy, value);
				}
			}
		}

		/// <summary>
		/// Nothing here unloads a scene, so every object already survives a load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			active = value;
		}

		internal void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		/// <summary>
		/// Host call: the engine adds components from the scene; here the host does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T) return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component)) return component;
			}
			foreach (Transform child in transform)
			{
				Component found = child.gameObject.GetComponentInChildren(type);
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method of that name, public or private, on each component that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = FindMethod(component.GetType(), methodName);
				if (method == null) continue;
				received = true;
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			for (; type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName && method.GetParameters().Length <= 1) return method;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool mEnabled = true;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the named coroutine through to its end at once; waits take no time here.
		/// </summary>
		public void StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = (IEnumerator)GameObject.FindMethod(GetType(), methodName).Invoke(this, new object[] { value });
			while (routine.MoveNext())
			{
			}
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (mParent != null) mParent.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return (mParent != null) ? mParent.position + localPosition : localPosition; }
			set { localPosition = (mParent != null) ? value - mParent.position : value; }
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}

		/// <summary>
		/// The direct children, for the host to walk.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
