// Stand-in for Unity: UnityEngine.Object with Unity's "fake null" (a destroyed object compares == null).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		internal bool m_Destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && !this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// A prefab is made fresh by its builder; a material is copied.
		public static Object Instantiate(Object original)
		{
			if (original is GameObject prefab)
				return EngineHost.Instantiate(prefab);
			if (original is Material material)
				return new Material(material);
			// Any other Object type throws here, while Unity's Instantiate clones any Object, such
			// as a component together with its GameObject.
			throw new NotSupportedException("Instantiate: " + original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj)
		{
			EngineHost.DestroyAtEndOfFrame(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}
	}
}
