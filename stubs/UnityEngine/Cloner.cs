// Stand-in for the Unity engine: Instantiate — copies a hierarchy with its components and fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneAsset();

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> originals = source.Subtree(true).ToList();

            // Fresh objects and components first, so every reference has a counterpart to point at.
            foreach (GameObject g in originals)
            {
                var copy = new GameObject(g.name, false);
                map[g] = copy;
                foreach (Component c in g.components)
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            foreach (GameObject g in originals)
            {
                Transform t = ((GameObject)map[g]).transform;
                if (g != source)
                {
                    t._parent = (Transform)map[g.transform._parent];
                    t._parent.children.Add(t);
                }
                CopyFields(g, map[g], map, 0);
                foreach (Component c in g.components) CopyFields(c, map[c], map, 0);
                foreach (Component c in g.components) ((Component)map[c]).AfterClone(c);
            }

            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            Engine.AwakePending();
            return original is Component ? map[original] : root;
        }

        // Engine types copy all their fields except bookkeeping ([NonSerialized]); scripts copy
        // public fields and [SerializeField] ones, as the inspector would.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool isEngine = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!isEngine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
                    if (TryCopy(f.GetValue(from), f.FieldType, map, depth, out object value)) f.SetValue(to, value);
                    else if (isEngine && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, f.GetValue(from));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // Unlike Unity, which does not serialize jagged arrays or nested collections such as
            // List<List<T>>, this stub accepts any one-dimensional array or List whose element
            // type passes, so Instantiate copies such fields.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly || t.IsInterface || t.IsAbstract) return false;
            // Any struct outside the core library passes here. Unity serializes a custom struct
            // only when it carries [Serializable].
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        // Deep copy of a serialized value; references into the cloned hierarchy are redirected.
        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = null;
            if (!Serializable(type) || depth > 7) return false;
            if (value == null) return true;
            switch (value)
            {
                case Object o:
                    result = map.TryGetValue(o, out Object mapped) ? mapped : o;
                    return true;
                case Array a:
                    Type et = type.GetElementType();
                    Array copy = Array.CreateInstance(et, a.Length);
                    for (int i = 0; i < a.Length; i++)
                        if (TryCopy(a.GetValue(i), et, map, depth + 1, out object e)) copy.SetValue(e, i);
                    result = copy;
                    return true;
                case IList list when type.IsGenericType:
                    Type it = type.GetGenericArguments()[0];
                    var newList = (IList)Activator.CreateInstance(type);
                    foreach (object item in list)
                        newList.Add(TryCopy(item, it, map, depth + 1, out object e) ? e : null);
                    result = newList;
                    return true;
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || vt.IsValueType || value is string) { result = value; return true; }
            object instance;
            try { instance = Activator.CreateInstance(vt, true); }
            catch (MissingMethodException) { instance = RuntimeHelpers.GetUninitializedObject(vt); }
            CopyFields(value, instance, map, depth + 1);
            result = instance;
            return true;
        }
    }
}
