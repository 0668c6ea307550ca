// Stand-in for Unity's engine: the player loop over the one global world (Start, FixedUpdate, physics, Update,
// coroutines, animation, LateUpdate, OnGUI), its messages found by name, its clock, its log and its list of scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static System.Action[] scenes;
		internal static int frame;
		internal static float levelStart;
		internal static string[] keys = { };
		internal static string[] lastKeys = { };
		internal static string click;
		internal static List<string> texts = new List<string>();
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static List<MonoBehaviour> started = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int frame;
			internal float wake;
		}

		internal static void Reset()
		{
			objects.ToList().ForEach(Object.Destroy);
			kept.Clear();
			started.Clear();
			routines.Clear();
			touching.Clear();
			frame = 0;
			keys = lastKeys = new string[0];
			click = null;
			texts.Clear();
		}

		internal static void Prefab(GameObject root)
		{
			foreach (Transform part in root.transform.Tree())
			{
				objects.Remove(part.gameObject);
			}
		}

		internal static List<T> All<T>() where T : Component
		{
			return objects.SelectMany(o => o.components).OfType<T>().ToList();
		}

		/// <summary>
		/// Each frame here runs FixedUpdate and the physics step exactly once, whereas Unity runs
		/// them zero or more times per rendered frame to keep a fixed timestep.
		/// </summary>
		internal static void Step(int frames, params string[] held)
		{
			for (int i = 0; i < frames; i++)
			{
				keys = held;
				frame++;
				started.RemoveAll(b => !b);
				foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Except(started).ToList())
				{
					started.Add(behaviour);
					if (Call(behaviour, "Start", null) is IEnumerator routine)
					{
						behaviour.StartCoroutine(routine);
					}
				}
				Send("FixedUpdate");
				Physics2D.Step();
				Send("Update");
				foreach (Routine routine in routines.ToList())
				{
					if (!routine.owner)
					{
						routines.Remove(routine);
					}
					else if (routine.frame < frame && Time.time >= routine.wake - 0.001f)
					{
						routines.Remove(routine);
						Resume(routine);
					}
				}
				All<Animation>().ForEach(a => a.Step());
				Send("LateUpdate");
				texts.Clear();
				Send("OnGUI");
				click = null;
				lastKeys = keys;
			}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in started.ToList())
			{
				if (behaviour)
				{
					Call(behaviour, message, null);
				}
			}
		}

		internal static void SendMessage(GameObject target, string message, object value)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
			{
				Call(behaviour, message, value);
			}
		}

		static object Call(MonoBehaviour behaviour, string message, object value)
		{
			var key = (behaviour.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			object[] arguments = method?.GetParameters().Length > 0 ? new[] { value } : null;
			return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume(Routine routine)
		{
			if (routine.body.MoveNext())
			{
				routine.frame = frame;
				routine.wake = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add(routine);
			}
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime => 0.02f;
		/// <summary>
		/// deltaTime is always the fixed step in this stub, whereas in Unity deltaTime read during
		/// Update is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => fixedDeltaTime;
		public static float time => Engine.frame * fixedDeltaTime;
		public static float timeSinceLevelLoad => time - Engine.levelStart;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index)
		{
			foreach (GameObject root in Engine.objects.Where(o => !o.transform.parent && !Engine.kept.Contains(o)).ToList())
			{
				Object.Destroy(root);
			}
			loadedLevel = index;
			Engine.levelStart = Time.time;
			Engine.scenes[index]();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}
}
