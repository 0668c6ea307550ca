// Stand-in for Unity's engine: objects, components and the transform hierarchy of the one global world.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Instantiate copies every instance field that is not marked NonSerialized, private ones
		/// included, whereas Unity copies only serialized fields. Both point references inside the
		/// copied hierarchy at the matching clones.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			foreach (Transform part in ((GameObject)original).transform.Tree())
			{
				map[part.gameObject] = System.Activator.CreateInstance(typeof(GameObject), true);
				foreach (Component component in part.gameObject.components)
				{
					map[component] = System.Activator.CreateInstance(component.GetType(), true);
				}
			}
			foreach (KeyValuePair<object, object> pair in map)
			{
				for (System.Type type = pair.Key.GetType(); type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!field.IsDefined(typeof(System.NonSerializedAttribute)))
						{
							field.SetValue(pair.Value, Repoint(field.GetValue(pair.Key), map));
						}
					}
				}
			}
			var clone = (GameObject)map[original];
			clone.name += "(Clone)";
			clone.transform.parent = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.objects.AddRange(map.Values.OfType<GameObject>());
			return clone;
		}

		static object Repoint(object value, Dictionary<object, object> map)
		{
			if (value is System.Array array)
			{
				var copy = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Repoint(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)System.Activator.CreateInstance(list.GetType());
				foreach (object item in list)
				{
					copy.Add(Repoint(item, map));
				}
				return copy;
			}
			return value is Object && map.TryGetValue(value, out object part) ? part : value;
		}

		/// <summary>
		/// Destroy takes effect at once in this stub, whereas Unity delays destruction until after
		/// the current Update loop, so the object stays usable for the rest of that frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			Transform root = ((GameObject)obj).transform;
			foreach (Transform part in root.Tree().ToList())
			{
				part.gameObject.destroyed = true;
				part.gameObject.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(part.gameObject);
			}
			root.parent = null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.kept.Add((GameObject)target);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		GameObject()
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(System.Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(required.type.IsInstanceOfType))
				{
					AddComponent(required.type);
				}
			}
			var component = (Component)System.Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return transform.Tree().Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// A tag that no object carries gives null here, as does an undefined tag, whereas Unity
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => GetComponent<Animation>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Position only adds the parent's position, ignoring the parent's rotation and scale,
			// whereas Unity's Transform applies both when converting between local and world
			// space.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children.ToList())
			{
				foreach (Transform part in child.Tree())
				{
					yield return part;
				}
			}
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class ScriptableObject : Object
	{
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute
	{
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute
	{
		internal System.Type type;

		public RequireComponent(System.Type requiredComponent)
		{
			type = requiredComponent;
		}
	}
}
