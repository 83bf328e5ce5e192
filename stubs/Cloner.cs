// Stand-in for the game engine's Instantiate (not the engine): copies a GameObject hierarchy and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static int depth; // > 0 while copies are being built: AddComponent does not wake them yet

		public static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// plain assets (textures, materials, skins): a shallow copy with a new name
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				foreach (FieldInfo f in AllFields(original.GetType())) if (f.Name != "id") f.SetValue(copy, f.GetValue(original));
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			depth++;
			try
			{
				root = CopyTree(srcGo, null, map);
				foreach (var pair in map)
					if (pair.Key is Component src && !(src is Transform))
						CopyFields(src, pair.Value, map, 0);
			}
			finally { depth--; }
			root.name = srcGo.name + "(Clone)";
			root.transform.localPosition = position ?? srcGo.transform.position;
			root.transform.localRotation = position.HasValue ? rotation : srcGo.transform.rotation;
			Host.WakeTree(root);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf);
			go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, go.transform, map);
			return go;
		}

		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		// Engine-side state is copied whole; game fields follow the serializer: public or [SerializeField], not [NonSerialized].
		static bool Serialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component)) return false;
			if (f.DeclaringType.Namespace == "UnityEngine") return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int level)
		{
			foreach (FieldInfo f in AllFields(src.GetType()))
			{
				if (!Serialized(f)) continue;
				if (TryCopy(f.GetValue(src), f.FieldType, map, level, out object v)) f.SetValue(dst, v);
			}
		}

		static bool TryCopy(object v, Type type, Dictionary<Object, Object> map, int level, out object result)
		{
			result = v;
			if (type == typeof(string)) { result = v ?? ""; return true; }
			if (type.IsPrimitive || type.IsEnum || type.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (v is Object o && map.TryGetValue(o, out Object copy)) result = copy;
				return true;
			}
			if (level > 8) return false;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				// A null array stays null in the copy here, while Unity's serializer gives the
				// clone an empty array.
				if (v == null) return true;
				var a = (Array)v;
				Type et = type.GetElementType();
				var na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
					if (TryCopy(a.GetValue(i), et, map, level + 1, out object e)) na.SetValue(e, i);
				result = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (v == null) return true;
				Type et = type.GetGenericArguments()[0];
				var nl = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
					nl.Add(TryCopy(item, et, map, level + 1, out object e) ? e : null);
				result = nl;
				return true;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				// A null field of a [Serializable] class stays null here, where Unity's clone gets
				// a new instance; the copy is also made as the value's runtime type, where Unity
				// copies by the field's declared type and drops what a subclass adds.
				if (v == null) return true;
				object n = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, n, map, level + 1);
				result = n;
				return true;
			}
			return false; // not serialized: the copy keeps what its constructor made
		}
	}
}
