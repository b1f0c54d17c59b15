// A plain stand-in for the Unity engine: the transform hierarchy and Instantiate's copy of an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Children move with their parent; the parent's rotation and scale do not bend the child's
	/// position (a headless stand-in draws nothing).
	/// </summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		internal Vector3 local;
		internal Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			// World Euler angles are the parent's plus the local ones, component by component and
			// never wrapped, unlike Unity, which composes the rotations and reports each angle
			// within 0 to 360.
			get { return parentTransform == null ? localRot.eulerAngles : parentTransform.eulerAngles + localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(parentTransform == null ? value : value - parentTransform.eulerAngles); }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform p = parentTransform; p != null; p = p.parentTransform)
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				return s;
			}
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, e = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				eulerAngles = e;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Moves along the world axes whatever the rotation, unlike Unity, whose Translate with no
		/// space argument moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
	}

	/// <summary>
	/// Copies a whole object tree as Unity's Instantiate does: new component instances, with the
	/// fields that Unity would serialise copied, and references inside the tree pointing at the copies.
	/// </summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.local = source.transform.position;
			root.transform.localRot = Quaternion.Euler(source.transform.eulerAngles);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			if (position.HasValue)
			{
				root.transform.local = position.Value;
				root.transform.localRot = rotation;
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.local = source.transform.local;
			copy.transform.localRot = source.transform.localRot;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// The engine's own components keep all their settings; a script keeps its public fields and
		/// those marked [SerializeField].
		/// </summary>
		static void CopyFields(object source, object copy, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(copy, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object c;
				return map.TryGetValue(o, out c) ? c : o;
			}
			Type type = value.GetType();
			if (value is Array array)
			{
				Array n = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) n.SetValue(CopyValue(array.GetValue(i), map), i);
				return n;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value) n.Add(CopyValue(e, map));
				return n;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				object n = Activator.CreateInstance(type);
				CopyFields(value, n, type, map);
				return n;
			}
			// Any other object, such as a Dictionary, comes back as it is, so original and copy
			// share it; Unity does not serialise such a field, so its copy keeps what its own
			// constructor gave.
			return value;
		}
	}
}
