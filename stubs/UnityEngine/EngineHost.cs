// Stand-in for Unity: the player loop that the host drives (scene load, Awake/Start order, FixedUpdate, Update,
// coroutines, animators, OnGUI, end-of-frame destroys) and what Unity's serializer does to a component's fields on load.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineHost
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static string PendingScene;

		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_ToDestroy = new List<Object>();
		static int s_LoadingDepth;

		internal static void Register(GameObject go) { Objects.Add(go); }
		internal static void Unregister(GameObject go) { Objects.Remove(go); }
		internal static void DestroyAtEndOfFrame(Object obj) { s_ToDestroy.Add(obj); }

		internal static void OnComponentAdded(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				FillSerializedFields(behaviour, 0);
				s_Behaviours.Add(behaviour);
				if (s_LoadingDepth == 0 && behaviour.gameObject.activeInHierarchy)
					Awake(behaviour);
			}
		}

		// While a scene or prefab is being built, Awake waits until all its objects and fields are set.
		internal static T Load<T>(Func<T> build)
		{
			int first = s_Behaviours.Count;
			s_LoadingDepth++;
			T result;
			try
			{
				result = build();
			}
			finally
			{
				s_LoadingDepth--;
			}
			foreach (MonoBehaviour behaviour in s_Behaviours.GetRange(first, s_Behaviours.Count - first))
				if (!behaviour.m_Awoken && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
					Awake(behaviour);
			return result;
		}

		internal static GameObject Instantiate(GameObject prefab)
		{
			GameObject clone = Load(prefab.m_PrefabBuilder);
			clone.name += "(Clone)";
			return clone;
		}

		internal static void LoadScene(string sceneName)
		{
			foreach (GameObject go in Objects.ToArray())
				if (go.transform.parent == null)
					go.DestroyNow();
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			Load(() => { Scenes[sceneName](); return 0; });
		}

		internal static void AwakeHierarchy(GameObject root)
		{
			if (s_LoadingDepth > 0)
				return;
			foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
				if (!behaviour.m_Awoken && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy && IsUnder(behaviour.transform, root.transform))
					Awake(behaviour);
		}

		static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root)
					return true;
			return false;
		}

		static void Awake(MonoBehaviour behaviour)
		{
			behaviour.m_Awoken = true;
			behaviour.Invoke("Awake");
		}

		internal static void LogException(Exception e)
		{
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
		}

		static void Send(MonoBehaviour[] behaviours, string message)
		{
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.m_Started && behaviour.isActiveAndEnabled)
					behaviour.Invoke(message);
		}

		internal static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.FrameStep;
			Input.NewFrame();

			MonoBehaviour[] behaviours = s_Behaviours.ToArray();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.m_Awoken && !behaviour.m_Started && behaviour.isActiveAndEnabled)
				{
					behaviour.m_Started = true;
					behaviour.Invoke("Start");
				}
			// FixedUpdate runs exactly once per frame here, just before Update, while Unity runs
			// it zero or more times per frame on its own fixed timestep.
			Send(behaviours, "FixedUpdate");
			// No LateUpdate is sent in this stub, while Unity sends it after every Update.
			Send(behaviours, "Update");

			// Coroutines of a disabled behaviour or an inactive object only pause here and go on
			// once it is enabled again, while in Unity disabling the behaviour leaves them running
			// and deactivating the object stops them.
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.isActiveAndEnabled)
				{
					foreach (Coroutine coroutine in behaviour.m_Coroutines.ToArray())
						if (!coroutine.m_Done && coroutine.IsReady())
							coroutine.Step(behaviour);
					behaviour.m_Coroutines.RemoveAll(c => c.m_Done);
				}

			foreach (GameObject go in Objects.ToArray())
			{
				Animator animator = go.GetComponent<Animator>();
				if (animator && animator.isActiveAndEnabled)
					animator.UpdateClip(Time.deltaTime);
			}

			GUI.Pass = new List<GUI.Control>();
			// OnGUI is called once per frame here, while Unity calls it once per GUI event, often
			// several times in a frame.
			Send(s_Behaviours.ToArray(), "OnGUI");
			GUI.LastPass = GUI.Pass;
			GUI.PendingClick = null;

			foreach (Object obj in s_ToDestroy)
				Object.DestroyImmediate(obj);
			s_ToDestroy.Clear();
			s_Behaviours.RemoveAll(b => b.m_Destroyed);

			if (PendingScene != null)
			{
				string scene = PendingScene;
				PendingScene = null;
				LoadScene(scene);
			}
		}

		// Unity's serializer creates null serialized fields of [Serializable] class type, lists and arrays.
		static void FillSerializedFields(object target, int depth)
		{
			if (depth > 7)
				return;
			for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
						continue;
					Type fieldType = field.FieldType;
					object value = field.GetValue(target);
					if (fieldType.IsArray && fieldType.GetArrayRank() == 1)
					{
						Type element = fieldType.GetElementType();
						if (value == null)
							field.SetValue(target, Array.CreateInstance(element, 0));
						else if (IsSerializableClass(element))
						{
							Array array = (Array)value;
							for (int i = 0; i < array.Length; i++)
							{
								if (array.GetValue(i) == null)
									array.SetValue(Activator.CreateInstance(element), i);
								FillSerializedFields(array.GetValue(i), depth + 1);
							}
						}
					}
					else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
					{
						if (value == null)
							field.SetValue(target, Activator.CreateInstance(fieldType));
					}
					else if (IsSerializableClass(fieldType))
					{
						if (value == null)
						{
							value = Activator.CreateInstance(fieldType);
							field.SetValue(target, value);
						}
						FillSerializedFields(value, depth + 1);
					}
				}
			}
		}

		static bool IsSerializableClass(Type type)
		{
			return type.IsClass && !type.IsGenericType && !type.IsAbstract && type.Namespace?.StartsWith("System") != true
				&& type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
				&& type.GetConstructor(Type.EmptyTypes) != null;
		}
	}
}
