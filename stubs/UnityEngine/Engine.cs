// A plain stand-in for the Unity engine, which these machines lack: the frame loop, scenes, serialization,
// time, input and the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The engine's loop for the host: each Frame loads a pending scene, calls OnEnable and Start where
	/// due, then Update, in the order the scripts were created. Objects made while a scene loads or a
	/// frame runs belong to the scene; the rest are assets. What the screen and the speakers show is
	/// printed to standard output, one line each.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static bool inScene;

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Frame()
		{
			inScene = true;
			try
			{
				SceneManager.LoadPending();
				foreach (var behaviour in behaviours.ToArray())
				{
					var wasLive = behaviour.onEnableCalled;
					behaviour.onEnableCalled = IsLive(behaviour);
					if (behaviour.onEnableCalled && !wasLive)
					{
						Send(behaviour, "OnEnable");
					}
				}
				foreach (var behaviour in behaviours.ToArray())
				{
					if (IsLive(behaviour) && !behaviour.started)
					{
						behaviour.started = true;
						Send(behaviour, "Start");
					}
				}
				foreach (var behaviour in behaviours.ToArray())
				{
					if (IsLive(behaviour) && behaviour.started)
					{
						Send(behaviour, "Update");
					}
				}
				Input.EndFrame();
				Time.time += Time.deltaTime;
			}
			finally
			{
				inScene = false;
			}
		}

		internal static void Show(string line) => Console.WriteLine(line);

		/// <summary>
		/// What a component shows on screen: a new value is stored and printed as `OBJECT: value`.
		/// </summary>
		internal static void ShowChange<T>(Component owner, ref T field, T value, string shown)
		{
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				Show($"{owner.name}: {shown}");
			}
		}

		internal static void UnloadScene()
		{
			foreach (var gameObject in sceneObjects)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			sceneObjects.Clear();
			behaviours.Clear();
		}

		static bool IsLive(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		/// <summary>
		/// Calls the script's own method of that name, private or not; an exception is printed and the
		/// frame goes on.
		/// </summary>
		static void Send(MonoBehaviour behaviour, string message)
		{
			var key = (behaviour.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
			{
				for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				}
				messages[key] = method;
			}
			try
			{
				method?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}

	/// <summary>
	/// Serialization's part of scene loading: sets a field by its name, private or not.
	/// </summary>
	public static class Serialization
	{
		public static T Set<T>(this T target, string field, object value) where T : Object
		{
			var info = Fields(target.GetType()).FirstOrDefault(f => f.Name == field)
				?? throw new MissingFieldException(target.GetType().Name, field);
			info.SetValue(target, value);
			return target;
		}

		internal static void Remap(Component component, Dictionary<Object, Object> clones)
		{
			foreach (var field in Fields(component.GetType()))
			{
				var value = field.GetValue(component);
				if (value is Object original && clones.TryGetValue(original, out var clone))
				{
					field.SetValue(component, clone);
				}
				else if (value is UnityEvent)
				{
					field.SetValue(component, new UnityEvent());
				}
			}
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					yield return field;
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	/// <summary>
	/// Keys and axes as the host sets them; down and up edges and axis values last one frame.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
			{
				(pressed ? down : up).Add(key);
			}
		}

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			axes.Clear();
		}
	}

	public enum KeyCode
	{
		None = 0,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0 = 323,
	}

	/// <summary>
	/// The console: standard error, apart from what the screen shows.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit()
		{
			Engine.Show("quit");
			quitting?.Invoke();
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined,
	}

	public static class Cursor
	{
		public static bool visible { get; set; }
		public static CursorLockMode lockState { get; set; }
	}

	/// <summary>
	/// There is no editor view to draw on.
	/// </summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scenes are built by the host's code, registered by name; a load happens at the start of the
	/// next frame and destroys every object of the current scene.
	/// </summary>
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pending;

		public static void AddScene(string sceneName, Action build) => scenes[sceneName] = build;

		public static void LoadScene(string sceneName) => pending = sceneName;

		internal static void LoadPending()
		{
			var sceneName = pending;
			pending = null;
			if (sceneName == null)
			{
				return;
			}
			if (!scenes.TryGetValue(sceneName, out var build))
			{
				Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			Engine.UnloadScene();
			Engine.Show($"scene {sceneName}");
			build();
		}
	}
}
