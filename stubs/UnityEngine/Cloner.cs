// Stand-in for Unity's Instantiate: deep copy of a GameObject hierarchy with its components; references inside the copy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The copy is a root object placed where the original is in the world.</summary>
        internal static T Clone<T>(T original) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src is null) return (T)(original is Material m ? new Material(m) { name = m.name + "(Clone)" } : original.Copy());
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            root.name = src.name + "(Clone)";
            root.tf.localPosition = src.tf.position;
            root.tf.localRotation = src.tf.rotation;
            root.tf.localScale = src.tf.lossyScale;
            if (root.activeInHierarchy) EngineLoop.HierarchyChanged(root, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { activeRaw = src.activeRaw };
            map[src] = g;
            map[src.tf] = g.tf;
            g.tf.localPosition = src.tf.localPosition;
            g.tf.localRotation = src.tf.localRotation;
            g.tf.localScale = src.tf.localScale;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.tf.children) CopyTree(child.go, map).tf.SetParentRaw(g.tf);
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledRaw = b.enabledRaw;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                CopyDeclared(t, src, dst, map, 0);
            dst.AfterClone();
        }

        /// <summary>Game classes: Unity's serialized fields (public or [SerializeField], of serializable types). Stand-in classes: all their fields.</summary>
        static void CopyDeclared(Type t, object src, object dst, Dictionary<object, object> map, int depth)
        {
            bool standIn = t.Assembly == typeof(Object).Assembly;
            foreach (var f in t.GetFields(Fields))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (!standIn && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                f.SetValue(dst, Value(f.GetValue(src), map, depth));
            }
        }

        static bool Plain(Type t) { return t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !t.IsAbstract && !(t.Namespace ?? "").StartsWith("System"); }

        static bool Serializable(Type t)
        {
            // Every value type passes, even a struct without [Serializable], which Unity would not
            // copy.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return Plain(t);
        }

        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            // A struct is copied whole, so Object references inside a custom struct still point at
            // the originals and its lists are shared; Unity would remap and copy them.
            if (v is null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(Value(e, map, depth));
                return l;
            }
            // A plain object nested eight or more levels deep is shared with the original instead
            // of copied; Unity never shares such an object between original and copy.
            if (depth < 8 && Plain(t))
            {
                var n = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType) CopyDeclared(bt, v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
