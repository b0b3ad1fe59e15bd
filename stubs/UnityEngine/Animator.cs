// Stand-in for Unity: Animator parameters, and clips that animate one component value and end with an animation event.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
		public string componentType;
		public string propertyName;
		public float from, to = 1f;
		public string endEventName;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
		readonly Dictionary<string, AnimationClip> m_ClipsByTrigger = new Dictionary<string, AnimationClip>();
		AnimationClip m_Playing;
		float m_PlayTime;

		internal void AddClip(string trigger, AnimationClip clip) { m_ClipsByTrigger[trigger] = clip; }

		public void SetBool(string name, bool value) { m_Parameters[name] = value; }

		/// <summary>
		/// In Unity, a trigger feeds the controller's state machine and is reset once used. This
		/// stub instead starts the clip registered under the name at once and leaves the parameter
		/// true.
		/// </summary>
		public void SetTrigger(string name)
		{
			m_Parameters[name] = true;
			if (m_ClipsByTrigger.TryGetValue(name, out AnimationClip clip))
			{
				m_Playing = clip;
				m_PlayTime = 0f;
			}
		}

		internal void UpdateClip(float deltaTime)
		{
			if (m_Playing == null)
				return;
			AnimationClip clip = m_Playing;
			m_PlayTime += deltaTime;
			float ratio = Mathf.Min(1f, m_PlayTime / clip.length);
			Component target = gameObject.GetComponent(clip.componentType);
			if (target)
				target.GetType().GetField(clip.propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.SetValue(target, clip.from + (clip.to - clip.from) * ratio);
			if (ratio >= 1f)
			{
				m_Playing = null;
				if (clip.endEventName != null)
					gameObject.SendMessage(clip.endEventName);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop;

		// The sound device: one line naming the source.
		public void Play()
		{
			System.Console.WriteLine("[Sound] " + gameObject.name);
		}

		public void Stop()
		{
			System.Console.WriteLine("[Sound] " + gameObject.name + " stopped");
		}
	}
}
