// Stand-in for the Unity engine: Unity's field serialization rules, used by Instantiate (copying
// components) and by JsonUtility (a small writer and parser, no package).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

namespace UnityStandIn
{
    /// <summary>Which fields Unity serializes: public or [SerializeField], not static, const,
    /// readonly or [NonSerialized], of a type Unity can serialize.</summary>
    internal static class Serial
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();
        internal static readonly Assembly EngineAssembly = typeof(UnityEngine.Object).Assembly;

        /// <summary>Serialized fields of a type, base class fields first, stopping at MonoBehaviour.</summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            if (cache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !Serial.NonSerialized(f) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                        list.Add(f);
            cache[type] = list;
            return list;
        }

        internal static bool NonSerialized(FieldInfo f) { return f.IsDefined(typeof(NonSerializedAttribute), false); }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(UnityEngine.Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            var elem = Element(t);
            if (elem != null) return (!t.IsArray || t.GetArrayRank() == 1) && Element(elem) == null && IsSerializable(elem);
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>The element type of an array or List&lt;T&gt;, else null.</summary>
        internal static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        internal static object Create(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }

    /// <summary>Instantiate: copies an object tree, its components and their serialized fields,
    /// with references into the original tree pointing at the copy.</summary>
    internal static class Cloner
    {
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            if (UnityEngine.Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            // Unity's Instantiate also copies other engine objects, such as a ScriptableObject or
            // a Material; this stub copies only GameObjects and Components and throws
            // ArgumentException for anything else.
            if (src == null) throw new ArgumentException("Instantiate: " + original.GetType().Name + " is not a GameObject or Component");
            var map = new Dictionary<UnityEngine.Object, UnityEngine.Object>();
            var copy = CopyTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.openLayout = src.Open;
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            copy.sceneRoot = true;
            Engine.roots.Add(copy);
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            var g = new GameObject(src.name, false) { activeSelf = src.activeSelf, openLayout = src.openLayout, parent = parent };
            g.tag = src.tag;
            if (parent != null) parent.children.Add(g);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true); // field initializers run
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                Engine.NoteType(c.GetType());
            }
            foreach (var child in src.children) if (!child.destroyed) CopyTree(child, g, map);
            return g;
        }

        /// <summary>Engine components copy all their state; game components their serialized fields.</summary>
        static void CopyFields(Component from, Component to, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == Serial.EngineAssembly;
                if (!engine) continue; // game fields are copied below by the serialization rules
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!Serial.NonSerialized(f)) f.SetValue(to, Copy(f.GetValue(from), map, true, 0));
            }
            if (from.GetType().Assembly != Serial.EngineAssembly)
                foreach (var f in Serial.Fields(from.GetType()))
                    f.SetValue(to, Copy(f.GetValue(from), map, false, 0));
        }

        static object Copy(object v, Dictionary<UnityEngine.Object, UnityEngine.Object> map, bool engine, int depth)
        {
            if (v == null) return null;
            if (v is UnityEngine.Object o) return map.TryGetValue(o, out var r) ? r : o;
            var t = v.GetType();
            if (v is UnityEventBase ev)
            {
                var n = (UnityEventBase)Serial.Create(t);
                n.persistent = (List<PersistentCall>)Copy(ev.persistent, map, true, depth + 1);
                return n;
            }
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return engine ? v : null;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, engine, depth + 1), i);
                return n;
            }
            if (v is IList list && Serial.Element(t) != null)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in list) n.Add(Copy(x, map, engine, depth + 1));
                return n;
            }
            if (engine && v is IDictionary d)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) n[e.Key] = Copy(e.Value, map, true, depth + 1);
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && depth <= 10)
            {
                var n = Serial.Create(t);
                if (engine)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!Serial.NonSerialized(f)) f.SetValue(n, Copy(f.GetValue(v), map, true, depth + 1));
                }
                else
                {
                    if (t.IsValueType) n = v; // boxed copy: fields Unity skips keep their values as a struct copy would
                    foreach (var f in Serial.Fields(t)) f.SetValue(n, Copy(f.GetValue(v), map, false, depth + 1));
                }
                return n;
            }
            return v;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Unity's JSON: serialized fields (see UnityStandIn.Serial), enums as numbers, nested
    /// [Serializable] types, arrays and List&lt;T&gt;; compact output. Fields holding engine objects or
    /// events are left out. Missing fields keep their defaults when read.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            int pos = 0;
            var dom = Parse(json, ref pos);
            Skip(json, ref pos);
            if (pos != json.Length) throw new ArgumentException("JSON parse error: text after the value at " + pos);
            if (!(dom is Dictionary<string, object> fields)) throw new ArgumentException("JSON must represent an object type.");
            // Unity rejects MonoBehaviour and ScriptableObject types here with an
            // ArgumentException and points to FromJsonOverwrite; this stub builds any T, so such a
            // component comes back with no GameObject.
            return (T)ReadObject(typeof(T), fields, 0);
        }

        // ---- writing ----

        static void WriteObject(StringBuilder sb, object obj, int depth)
        {
            sb.Append('{');
            bool first = true;
            if (depth <= 10)
                foreach (var f in UnityStandIn.Serial.Fields(obj.GetType()))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (UnityStandIn.Serial.Element(f.FieldType) is Type et && typeof(Object).IsAssignableFrom(et)) continue;
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, f.Name);
                    sb.Append(':');
                    WriteValue(sb, f.GetValue(obj), f.FieldType, depth + 1);
                }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type type, int depth)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) WriteString(sb, (string)v ?? "");
            else if (type == typeof(bool)) sb.Append((bool)v ? "true" : "false");
            else if (type == typeof(float)) sb.Append(Number(((float)v).ToString("R", inv)));
            else if (type == typeof(double)) sb.Append(Number(((double)v).ToString("R", inv)));
            else if (type.IsEnum) sb.Append(Convert.ToInt64(v, inv).ToString(inv));
            else if (type == typeof(char)) sb.Append(((int)(char)v).ToString(inv));
            else if (type.IsPrimitive) sb.Append(Convert.ToString(v, inv));
            else if (UnityStandIn.Serial.Element(type) is Type elem)
            {
                sb.Append('[');
                if (v != null)
                {
                    int i = 0;
                    foreach (var x in (IEnumerable)v) { if (i++ > 0) sb.Append(','); WriteValue(sb, x, elem, depth); }
                }
                sb.Append(']');
            }
            else WriteObject(sb, v ?? UnityStandIn.Serial.Create(type), depth);
        }

        static string Number(string s)
        {
            return s.IndexOf('.') >= 0 || s.IndexOf('E') >= 0 || s.IndexOf('N') >= 0 || s.IndexOf('I') >= 0 ? s : s + ".0";
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading: a parse tree of Dictionary, List, string, Num, bool and null ----

        sealed class Num { internal string text; }

        static object ReadObject(Type type, Dictionary<string, object> fields, int depth)
        {
            var obj = UnityStandIn.Serial.Create(type);
            if (depth > 10) return obj;
            foreach (var f in UnityStandIn.Serial.Fields(type))
            {
                if (!fields.TryGetValue(f.Name, out var node) || typeof(Object).IsAssignableFrom(f.FieldType)
                    || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                if (ReadValue(f.FieldType, node, depth + 1, out var value)) f.SetValue(obj, value);
            }
            return obj;
        }

        static bool ReadValue(Type type, object node, int depth, out object value)
        {
            var inv = CultureInfo.InvariantCulture;
            value = null;
            string text = node is Num n ? n.text : node as string;
            if (type == typeof(string)) { value = text; return node == null || text != null; }
            if (type == typeof(bool))
            {
                if (node is bool b) value = b; else if (node is Num) value = double.Parse(text, inv) != 0;
                return value != null;
            }
            if (type.IsEnum || type.IsPrimitive)
            {
                if (text == null) return false;
                if (type.IsEnum)
                {
                    if (long.TryParse(text, NumberStyles.Integer, inv, out long l)) value = Enum.ToObject(type, l);
                    else if (node is string && Enum.IsDefined(type, text)) value = Enum.Parse(type, text);
                    return value != null;
                }
                if (type == typeof(float)) { value = float.Parse(text, NumberStyles.Float, inv); return true; }
                if (type == typeof(double)) { value = double.Parse(text, NumberStyles.Float, inv); return true; }
                if (type == typeof(char)) { value = (char)int.Parse(text, inv); return true; }
                value = long.TryParse(text, NumberStyles.Integer, inv, out long whole)
                    ? Convert.ChangeType(whole, type, inv)
                    : Convert.ChangeType(Math.Truncate(double.Parse(text, NumberStyles.Float, inv)), type, inv);
                return true;
            }
            if (UnityStandIn.Serial.Element(type) is Type elem)
            {
                if (!(node is List<object> items)) return false;
                IList list = type.IsArray ? (IList)Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    ReadValue(elem, items[i], depth, out var x);
                    if (x == null && elem.IsValueType) x = Activator.CreateInstance(elem);
                    if (type.IsArray) list[i] = x; else list.Add(x);
                }
                value = list;
                return true;
            }
            if (!(node is Dictionary<string, object> fields)) return false;
            value = ReadObject(type, fields, depth);
            return true;
        }

        static void Skip(string s, ref int p)
        {
            while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
        }

        static Exception Error(string s, int p, string what)
        {
            return new ArgumentException("JSON parse error: " + what + " at " + p);
        }

        static object Parse(string s, ref int p)
        {
            Skip(s, ref p);
            if (p >= s.Length) throw Error(s, p, "unexpected end");
            char c = s[p];
            if (c == '{')
            {
                var d = new Dictionary<string, object>();
                p++;
                Skip(s, ref p);
                if (p < s.Length && s[p] == '}') { p++; return d; }
                while (true)
                {
                    Skip(s, ref p);
                    if (p >= s.Length || s[p] != '"') throw Error(s, p, "expected a name");
                    string key = ParseString(s, ref p);
                    Skip(s, ref p);
                    if (p >= s.Length || s[p] != ':') throw Error(s, p, "expected ':'");
                    p++;
                    d[key] = Parse(s, ref p);
                    Skip(s, ref p);
                    if (p < s.Length && s[p] == ',') { p++; continue; }
                    if (p < s.Length && s[p] == '}') { p++; return d; }
                    throw Error(s, p, "expected ',' or '}'");
                }
            }
            if (c == '[')
            {
                var list = new List<object>();
                p++;
                Skip(s, ref p);
                if (p < s.Length && s[p] == ']') { p++; return list; }
                while (true)
                {
                    list.Add(Parse(s, ref p));
                    Skip(s, ref p);
                    if (p < s.Length && s[p] == ',') { p++; continue; }
                    if (p < s.Length && s[p] == ']') { p++; return list; }
                    throw Error(s, p, "expected ',' or ']'");
                }
            }
            if (c == '"') return ParseString(s, ref p);
            int start = p;
            while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '-' || s[p] == '+' || s[p] == '.')) p++;
            string word = s.Substring(start, p - start);
            if (word == "true") return true;
            if (word == "false") return false;
            if (word == "null") return null;
            if (word.Length == 0 || !double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                throw Error(s, start, "unexpected '" + (word.Length > 0 ? word : c.ToString()) + "'");
            return new Num { text = word };
        }

        static string ParseString(string s, ref int p)
        {
            var sb = new StringBuilder();
            p++; // opening quote
            while (p < s.Length && s[p] != '"')
            {
                char c = s[p++];
                if (c != '\\') { sb.Append(c); continue; }
                if (p >= s.Length) break;
                char e = s[p++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (p + 4 > s.Length) throw Error(s, p, "bad \\u escape");
                        sb.Append((char)Convert.ToInt32(s.Substring(p, 4), 16));
                        p += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
            if (p >= s.Length) throw Error(s, p, "unterminated string");
            p++; // closing quote
            return sb.ToString();
        }
    }
}
