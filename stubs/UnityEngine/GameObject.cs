// Stand-in for Unity: GameObject, Component, Behaviour and MonoBehaviour (messages found by name, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly Func<GameObject> m_PrefabBuilder;
		bool m_ActiveSelf = true;

		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineHost.Register(this);
		}

		/// <summary>
		/// A prefab made this way has no Transform or components and is not registered, so its
		/// transform is null, unlike in Unity.
		/// </summary>
		internal GameObject(string name, Func<GameObject> prefabBuilder)
		{
			this.name = name;
			m_PrefabBuilder = prefabBuilder;
		}

		public bool activeSelf => m_ActiveSelf;
		public bool active => activeInHierarchy;
		public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			if (activeInHierarchy)
				EngineHost.AwakeHierarchy(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			// The name is copied once, so a later rename of the GameObject does not reach its
			// components, whose name in Unity is always the GameObject's.
			component.name = name;
			m_Components.Add(component);
			EngineHost.OnComponentAdded(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components)
				if (c is T t && c)
					return t;
			return null;
		}

		internal Component GetComponent(string typeName)
		{
			foreach (Component c in m_Components)
				if (c.GetType().Name == typeName && c)
					return c;
			return null;
		}

		/// <summary>
		/// A method name that no component has is ignored silently, where Unity's SendMessage logs
		/// an error by default.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour mb && c)
					mb.Invoke(methodName);
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			foreach (Transform child in transform.m_Children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component c in m_Components)
				c.m_Destroyed = true;
			transform.SetParent(null, false);
			m_Destroyed = true;
			EngineHost.Unregister(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal override void DestroyNow()
		{
			m_Destroyed = true;
			gameObject.m_Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy && !m_Destroyed;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		// Unity's rule: the message is found on the most derived class that declares it, public or private.
		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (found != null)
					break;
			}
			s_Methods[(type, name)] = found;
			return found;
		}

		internal void Invoke(string name)
		{
			MethodInfo method = FindMessage(GetType(), name);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(this, null);
				if (result is IEnumerator routine && name == "Start")
					StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.LogException(e.InnerException);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine);
			m_Coroutines.Add(coroutine);
			coroutine.Step(this);
			return coroutine;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator m_Routine;
		object m_Waiting;
		int m_Frame;
		float m_ResumeTime;
		internal bool m_Done;

		internal Coroutine(IEnumerator routine)
		{
			m_Routine = routine;
		}

		internal bool IsReady()
		{
			switch (m_Waiting)
			{
				case WaitForSeconds w: return Time.time >= m_ResumeTime;
				// This waits on the same game clock as WaitForSeconds, where Unity uses unscaled
				// real time.
				case WaitForSecondsRealtime w: return Time.time >= m_ResumeTime;
				case WWW www: return www.isDone;
				case Coroutine c: return c.m_Done;
				default: return Time.frameCount > m_Frame;
			}
		}

		internal void Step(MonoBehaviour owner)
		{
			try
			{
				if (!m_Routine.MoveNext())
				{
					m_Done = true;
					return;
				}
			}
			catch (Exception e)
			{
				m_Done = true;
				EngineHost.LogException(e);
				return;
			}
			m_Waiting = m_Routine.Current;
			m_Frame = Time.frameCount;
			if (m_Waiting is WaitForSeconds ws)
				m_ResumeTime = Time.time + ws.m_Seconds;
			else if (m_Waiting is WaitForSecondsRealtime wr)
				m_ResumeTime = Time.time + wr.m_Seconds;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
	}
}
