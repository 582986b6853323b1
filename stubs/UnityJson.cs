// Stand-in for the Unity engine (UnityEngine): not Unity. JsonUtility's rules: the public and [SerializeField]
// fields of [Serializable] types, lists and arrays; a missing value keeps the field as the constructor left it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class UnityJson
    {
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (var ty = t; ty != null && ty != typeof(object) && ty != typeof(Object) && ty != typeof(ValueType); ty = ty.BaseType) chain.Insert(0, ty);
            foreach (var ty in chain)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            var e = Element(t);
            if (e != null) return Element(e) == null && Serializable(e);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        public static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (var f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.FieldType, f.GetValue(obj));
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, Type t, object v)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (t == typeof(double) || t == typeof(float))
            {
                double d = Convert.ToDouble(v);
                if (double.IsFinite(d)) { if (t == typeof(float)) w.WriteNumberValue((float)v); else w.WriteNumberValue(d); }
                else w.WriteStringValue(d.ToString(System.Globalization.CultureInfo.InvariantCulture));
                return;
            }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToDecimal(v)); return; }
            if (typeof(Object).IsAssignableFrom(t)) { w.WriteStartObject(); w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0); w.WriteEndObject(); return; }
            var e = Element(t);
            if (e != null)
            {
                w.WriteStartArray();
                if (v != null) foreach (var item in (IEnumerable)v) WriteValue(w, e, item);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, v ?? Activator.CreateInstance(t, true));
        }

        public static void ReadInto(JsonElement json, object obj)
        {
            foreach (var f in Fields(obj.GetType()))
                if (json.TryGetProperty(f.Name, out var p))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(obj, Read(p, f.FieldType, f.GetValue(obj)));
                }
        }

        static object Read(JsonElement p, Type t, object existing)
        {
            if (t == typeof(string)) return p.ValueKind == JsonValueKind.String ? p.GetString() : p.ValueKind == JsonValueKind.Null ? "" : p.GetRawText();
            if (t == typeof(bool)) return p.ValueKind == JsonValueKind.True || (p.ValueKind == JsonValueKind.Number && p.GetDouble() != 0);
            if (t.IsEnum) return Enum.ToObject(t, p.ValueKind == JsonValueKind.Number ? p.GetInt64() : 0);
            if (t.IsPrimitive)
            {
                double d = p.ValueKind == JsonValueKind.Number ? p.GetDouble()
                    : p.ValueKind == JsonValueKind.String && double.TryParse(p.GetString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 0;
                return t == typeof(double) ? d : t == typeof(float) ? (float)d : Convert.ChangeType(Math.Truncate(d), t);
            }
            var e = Element(t);
            if (e != null)
            {
                var items = p.ValueKind == JsonValueKind.Array ? p.EnumerateArray().Select(x => typeof(Object).IsAssignableFrom(e) ? null : Read(x, e, null)).ToList() : new List<object>();
                if (t.IsArray)
                {
                    var arr = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    return arr;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in items) list.Add(item);
                return list;
            }
            var obj = existing != null && !t.IsValueType ? existing : Activator.CreateInstance(t, true);
            if (p.ValueKind == JsonValueKind.Object) ReadInto(p, obj);
            return obj;
        }
    }
}
