// Builds the game's scene in code, as Unity loads it from the scene file: the scene's objects and their
// components, each inspector field filled from the game's data file (data/farm.json) or, where the data names
// nothing, with a blank object, a blank placeholder for missing art, or an empty list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Farm
{
    public class SceneBuilder
    {
        /// <summary>
        /// The game's assembly bounds which types have their fields filled from data; the engine's
        /// assembly is only searched second by FindType.
        /// </summary>
        static readonly Assembly game = typeof(GameManager).Assembly, engine = typeof(Object).Assembly;
        /// <summary>
        /// The whole data file's root; the "assets" and "roots" sections and the optional
        /// "assetDefaults" and "typeDefaults" sections are read from it.
        /// </summary>
        readonly JsonElement data;
        readonly Dictionary<string, List<ScriptableObject>> assets = new Dictionary<string, List<ScriptableObject>>();
        /// <summary>
        /// The first component made for each root type; Blank returns it for any unset field of
        /// exactly that type, so fields across the scene share the root rather than making copies.
        /// </summary>
        readonly Dictionary<Type, Component> roots = new Dictionary<Type, Component>();
        /// <summary>
        /// Objects that the data gave a "name", so a later GameObject field holding that string
        /// gets the same object.
        /// </summary>
        readonly Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();

        /// <summary>
        /// Parsed data files by path; a second Load, or a rebuild through Engine.SceneBuilder,
        /// reuses the parse instead of reading the file again.
        /// </summary>
        static readonly Dictionary<string, JsonElement> parsed = new Dictionary<string, JsonElement>();

        public static string DefaultDataPath => Path.Combine(AppContext.BaseDirectory, "data", "farm.json");

        SceneBuilder(JsonElement data) { this.data = data; }

        /// <summary>Builds the scene from the data file and brings it to life (Awake, OnEnable); a scene load builds it again.</summary>
        public static void Load(string dataPath = null)
        {
            dataPath = dataPath ?? DefaultDataPath;
            if (!parsed.TryGetValue(dataPath, out var json)) parsed[dataPath] = json = JsonDocument.Parse(File.ReadAllText(dataPath)).RootElement;
            // The delegate makes a fresh builder over the same parsed data each time, so a rebuild
            // starts with empty roots and names and shares none of this builder's objects.
            Engine.SceneBuilder = () => new SceneBuilder(json).Build();
            Engine.Loading = true;
            new SceneBuilder(json).Build();
            Engine.Activate();
        }

        /// <summary>
        /// Looks up a game type by full name first, which for types in no namespace, such as
        /// BaseLevel, is the plain name; then the first game or engine type with that short name;
        /// an unknown name throws ArgumentException, which the host turns into "unknown component".
        /// </summary>
        public static Type FindType(string name) =>
            game.GetType(name) ?? game.GetTypes().Concat(engine.GetTypes()).FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name);

        void Build()
        {
            // Assets are built before any object, so a field holding "@kind/name" can find its
            // asset.
            foreach (var kind in data.GetProperty("assets").EnumerateObject()) BuildAssets(kind.Name, kind.Value);
            var rootSpecs = data.GetProperty("roots").EnumerateArray().ToList();
            var made = new List<(Component c, JsonElement spec)>();
            // Every root object is created in this first pass before any field is filled, so a
            // field of a root's type resolves to that root whatever order the roots are listed in.
            foreach (var spec in rootSpecs)
            {
                var type = FindType(spec.GetProperty("type").GetString());
                var name = spec.TryGetProperty("name", out var n) ? n.GetString() : type.Name;
                // A ReloadControl that already exists stands in for the listed one: no new object
                // is made, and it is neither filled nor moved again.
                if (type == typeof(ReloadControl) && ReloadControl.Instance != null) { roots[type] = ReloadControl.Instance; continue; }
                var go = new GameObject(name);
                var c = go.AddComponent(type);
                // With two roots of one type, the first one listed is the one fields receive.
                if (!roots.ContainsKey(type)) roots[type] = c;
                made.Add((c, spec));
            }
            foreach (var (c, spec) in made)
            {
                if (spec.TryGetProperty("position", out var p)) c.transform.position = Vec(p);
                // A root with no "fields" passes a default element, so all its fields are made
                // blank or from typeDefaults.
                Fill(c, spec.TryGetProperty("fields", out var f) ? f : default, 0);
                // Deactivated only after its fields are filled; everything built under it goes
                // inactive with it.
                if (spec.TryGetProperty("inactive", out var ina) && ina.GetBoolean()) c.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A two-element array such as [3, -1] gives (3, -1, 0).
        /// </summary>
        static Vector3 Vec(JsonElement p) => new Vector3(p[0].GetSingle(), p[1].GetSingle(), p.GetArrayLength() > 2 ? p[2].GetSingle() : 0);

        void BuildAssets(string kind, JsonElement list)
        {
            var type = FindType(kind);
            // A kind with no "assetDefaults" entry gets a default element, which Merge passes
            // over.
            var defaults = data.TryGetProperty("assetDefaults", out var d) && d.TryGetProperty(kind, out var dk) ? dk : default;
            var made = assets[kind] = new List<ScriptableObject>();
            foreach (var spec in list.EnumerateArray())
            {
                var so = ScriptableObject.CreateInstance(type);
                // Unnamed assets are named by kind and position in the list: the third Plant
                // asset, if it has no name, becomes Plant2.
                so.name = spec.TryGetProperty("name", out var n) ? n.GetString() : kind + made.Count;
                // Assets start at depth 0, as roots do.
                Fill(so, Merge(defaults, spec), 0);
                made.Add(so);
            }
        }

        /// <summary>
        /// Top-level keys of spec override those of defaults, with no deeper merging: defaults
        /// {"a":1,"b":{"x":1}} and spec {"b":{"y":2}} give {"a":1,"b":{"y":2}}; when defaults is
        /// not an object, spec comes back unchanged.
        /// </summary>
        static JsonElement Merge(JsonElement defaults, JsonElement spec)
        {
            if (defaults.ValueKind != JsonValueKind.Object) return spec;
            var dict = new Dictionary<string, JsonElement>();
            foreach (var p in defaults.EnumerateObject()) dict[p.Name] = p.Value;
            foreach (var p in spec.EnumerateObject()) dict[p.Name] = p.Value;
            // The dictionary is serialized back into an element, since a JsonElement cannot be
            // edited in place.
            return JsonSerializer.SerializeToElement(dict);
        }

        static IEnumerable<FieldInfo> InspectorFields(Type t)
        {
            // Walks the type and its base types while they belong to the game; a field is taken if
            // it is public or marked SerializeField, and is not NonSerialized, readonly, or a
            // compiler-generated backing field.
            for (var ty = t; ty != null && ty.Assembly == game; ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
                        yield return f;
        }

        /// <summary>Fills the inspector fields of a component or an asset: from spec where it names them, else blank.</summary>
        void Fill(object target, JsonElement spec, int depth)
        {
            // Defaults for the target's type name sit under the given spec; with no spec, an empty
            // object is merged, so the defaults alone apply.
            if (data.TryGetProperty("typeDefaults", out var td) && td.TryGetProperty(target.GetType().Name, out var defaults))
                spec = Merge(defaults, spec.ValueKind == JsonValueKind.Object ? spec : JsonSerializer.SerializeToElement(new Dictionary<string, object>()));
            var inactive = new HashSet<string>();
            // "inactive" lists field names whose objects are made inactive once the field is set.
            if (spec.ValueKind == JsonValueKind.Object && spec.TryGetProperty("inactive", out var ina) && ina.ValueKind == JsonValueKind.Array)
                foreach (var x in ina.EnumerateArray()) inactive.Add(x.GetString());
            var self = (target as Component)?.gameObject;
            // "container": the child that the fields' objects go under, but for the "panels", which stand
            // directly under the owner, as a panel of a canvas does.
            var panels = new HashSet<string>();
            // Without a container, field objects go under the target's own object; for an asset
            // self is null, so Blank leaves its component fields empty unless a root of that type
            // exists.
            GameObject owner = self;
            if (spec.ValueKind == JsonValueKind.Object && spec.TryGetProperty("container", out var cn))
            {
                // A container needs a "panels" array beside it, even an empty one, since
                // GetProperty throws without it.
                owner = new GameObject(cn.GetString());
                owner.transform.SetParent(self.transform, false);
                foreach (var x in spec.GetProperty("panels").EnumerateArray()) panels.Add(x.GetString());
            }
            foreach (var f in InspectorFields(target.GetType()))
            {
                // The field named inactive is skipped, because the spec's "inactive" key holds the
                // list of field names, not a value.
                if (f.Name == "inactive") continue;
                JsonElement value = default;
                bool given = spec.ValueKind == JsonValueKind.Object && spec.TryGetProperty(f.Name, out value);
                // Panels are made directly under self, with no holder, whatever value is given;
                // other fields take the data's value when named, else a blank built around the
                // field's current value, that is, its initializer.
                var v = panels.Contains(f.Name) ? MakeObject(f.FieldType, self, f.Name, default, depth, true)
                    : given ? FromData(f.FieldType, value, owner, f.Name, depth) : Blank(f.FieldType, f.GetValue(target), owner, f.Name, depth);
                f.SetValue(target, v);
                // For an array field, each element's object is deactivated, through GameObjects.
                if (inactive.Contains(f.Name))
                    foreach (var go in GameObjects(v)) go.SetActive(false);
            }
        }

        /// <summary>
        /// Flattens a field value to its objects: a GameObject, a component's object, or those of
        /// each array element, nested arrays included; any other value yields nothing.
        /// </summary>
        static IEnumerable<GameObject> GameObjects(object v)
        {
            if (v is GameObject g) yield return g;
            else if (v is Component c) yield return c.gameObject;
            else if (v is Array a) foreach (var x in a) foreach (var y in GameObjects(x)) yield return y;
        }

        object Blank(Type t, object current, GameObject owner, string name, int depth)
        {
            // Strings keep their initializer or become empty, never null.
            if (t == typeof(string)) return current ?? "";
            if (t.IsArray)
            {
                if (current != null) return current;
                var e = t.GetElementType();
                // Sprite, AudioClip and Color arrays get 16 blank entries (sprites named name0 to
                // name15); arrays of other types start empty.
                int count = typeof(Sprite).IsAssignableFrom(e) || typeof(AudioClip).IsAssignableFrom(e) || e == typeof(Color) ? 16 : 0;
                var arr = Array.CreateInstance(e, count);
                for (int i = 0; i < count; i++) arr.SetValue(Blank(e, null, owner, name + i, depth), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return current ?? Activator.CreateInstance(t);
            if (!typeof(Object).IsAssignableFrom(t))
            {
                // A Color left at default, all zero and so transparent black, becomes white.
                if (t == typeof(Color)) return current is Color c && c != default ? c : Color.white;
                // A null field of a [Serializable] class with a parameterless constructor, such as
                // BaseLevel, gets a fresh instance; other values, such as numbers, keep their
                // initializer.
                if (current == null && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
                return current;
            }
            // A live object already in the field is kept.
            if (current is Object o && o) return current;
            if (t == typeof(Sprite)) return Sprite.Blank(name);
            if (t == typeof(Texture2D)) return new Texture2D(1, 1);
            if (t == typeof(Object)) return null;
            // An unset ScriptableObject field stays null; assets come only from the data.
            if (typeof(ScriptableObject).IsAssignableFrom(t)) return null;
            // Other engine types that are neither components nor GameObjects are created through a
            // parameterless constructor, a non-public one included.
            if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) return Activator.CreateInstance(t, true);
            // The match is on the exact type, so a field typed as a base class of a root does not
            // get the root.
            if (roots.TryGetValue(t, out var root)) return root;
            // Depth rises by one each time a made component is filled, so chains of components
            // whose fields make more components end in nulls past depth 6; fields with no owner
            // also stay null.
            if (depth > 6 || owner == null) return null;
            return MakeObject(t, owner, name, default, depth);
        }

        /// <summary>
        /// A scene object for a field, under a holder of its own unless direct; a blank GameObject has one child that carries a Text.
        /// "name" names the object, so that a later field may name it too; "beside": the holder's further children, after the object.
        /// </summary>
        object MakeObject(Type t, GameObject owner, string name, JsonElement spec, int depth, bool direct = false)
        {
            // Graphics, Selectables and RectTransform fields get their object set up through
            // MakeRect before anything is added to it.
            bool ui = typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t) || t == typeof(RectTransform);
            bool given = spec.ValueKind == JsonValueKind.Object;
            var go = new GameObject(name);
            // The assignment renames the object to the data's name and records it in byName.
            if (given && spec.TryGetProperty("name", out var n)) byName[go.name = n.GetString()] = go;
            // The holder keeps the object and any "beside" siblings together under the owner; Path
            // leaves holders out.
            if (!direct)
            {
                var holder = new GameObject(name + ".holder");
                holder.transform.SetParent(owner.transform, false);
                go.transform.SetParent(holder.transform, false);
                if (given && spec.TryGetProperty("beside", out var beside))
                    foreach (var x in beside.EnumerateArray()) new GameObject(x.GetString()).transform.SetParent(holder.transform, false);
            }
            else go.transform.SetParent(owner.transform, false);
            if (ui) go.MakeRect();
            // A blank GameObject gets a child named name.label carrying an empty Text; Path skips
            // the label.
            if (t == typeof(GameObject))
            {
                var label = new GameObject(name + ".label");
                label.transform.SetParent(go.transform, false);
                label.AddComponent<Text>();
            }
            if (given && spec.TryGetProperty("position", out var p)) go.transform.position = Vec(p);
            if (t == typeof(GameObject)) { FillChildren(go, spec, depth); return go; }
            if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
            var c = go.AddComponent(t);
            // Only game components are filled, one level deeper; engine components keep what
            // AddComponent gave them.
            if (t.Assembly == game) Fill(c, given && spec.TryGetProperty("fields", out var f) ? f : default, depth + 1);
            FillChildren(go, spec, depth);
            return c;
        }

        /// <summary>"components": the components that a blank object or a prefab also carries, with their fields.</summary>
        void FillChildren(GameObject go, JsonElement spec, int depth)
        {
            // Without a "components" object nothing is added.
            if (spec.ValueKind != JsonValueKind.Object || !spec.TryGetProperty("components", out var comps)) return;
            foreach (var p in comps.EnumerateObject())
            {
                // Each key names a type to add, and its value is that component's fields spec.
                var c = go.AddComponent(FindType(p.Name));
                if (c.GetType().Assembly == game) Fill(c, p.Value, depth + 1);
            }
        }

        object FromData(Type t, JsonElement v, GameObject owner, string name, int depth)
        {
            // "@Plant/Corn" refers to the asset list built for kind Plant.
            if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("@"))
            {
                var r = v.GetString().Substring(1).Split('/');
                var list = assets[r[0]];
                if (t.IsArray)
                {
                    var chosen = r[1] == "*" ? list : list.Where(a => a.name.StartsWith(r[1])).ToList();
                    var arr = Array.CreateInstance(t.GetElementType(), chosen.Count);
                    for (int i = 0; i < chosen.Count; i++) arr.SetValue(chosen[i], i);
                    return arr;
                }
                // A single field needs an exact name match.
                return list.First(a => a.name == r[1]);
            }
            if (t.IsArray)
            {
                var e = t.GetElementType();
                if (v.ValueKind == JsonValueKind.Array)
                {
                    var items = v.EnumerateArray().ToList();
                    var arr = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(FromData(e, items[i], owner, name + i, depth), i);
                    return arr;
                }
                // A number gives that many blank elements; an object with "count" gives that many
                // elements, each built from the same object as a separate object, named name0,
                // name1 and so on.
                int count = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.GetProperty("count").GetInt32();
                var made = Array.CreateInstance(e, count);
                for (int i = 0; i < count; i++)
                    made.SetValue(v.ValueKind == JsonValueKind.Number ? Blank(e, null, owner, name + i, depth) : FromData(e, v, owner, name + i, depth), i);
                return made;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))
            {
                var list = (IList)Activator.CreateInstance(t);
                // A list of engine objects is built as an array of its element type, then copied
                // into a new list.
                foreach (var x in (Array)FromData(t.GetGenericArguments()[0].MakeArrayType(), v, owner, name, depth)) list.Add(x);
                return list;
            }
            if (t == typeof(GameObject) && v.ValueKind == JsonValueKind.String)
            {
                // A name the data already gave returns that same object; otherwise a new empty
                // object with that name goes under the owner.
                if (byName.TryGetValue(v.GetString(), out var same)) return same;
                var named = new GameObject(v.GetString());
                named.transform.SetParent(owner.transform, false);
                return named;
            }
            if (v.ValueKind == JsonValueKind.Object && (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)))
            {
                // A "prefab" object is built apart from the scene tree, unparented, and marked by
                // MarkPrefab; an empty type string makes one with no main component, only its
                // "components" and "child".
                if (v.TryGetProperty("prefab", out var pt))
                {
                    var prefab = new GameObject(name);
                    var type = pt.GetString() == "" ? null : FindType(pt.GetString());
                    if (type != null)
                    {
                        var c = prefab.AddComponent(type);
                        if (type.Assembly == game) Fill(c, v.TryGetProperty("fields", out var pf) ? pf : default, depth + 1);
                    }
                    FillChildren(prefab, v, depth);
                    if (v.TryGetProperty("child", out var child))
                    {
                        var ch = new GameObject(name + ".child");
                        ch.transform.SetParent(prefab.transform, false);
                        FillChildren(ch, child, depth);
                    }
                    prefab.MarkPrefab();
                    // For a component field, the prefab's component of the field's type is
                    // returned.
                    return t == typeof(GameObject) ? prefab : (object)prefab.GetComponent(t);
                }
                // Without an owner, as for an asset's fields, an object spec gives null.
                if (owner == null) return null;
                var made = MakeObject(t, owner, name, v, depth);
                // "active": false turns off every object made.
                if (v.TryGetProperty("active", out var act) && !act.GetBoolean()) foreach (var go in GameObjects(made)) go.SetActive(false);
                return made;
            }
            // A place of the scene: an object of its own at that point, under no other.
            if (t == typeof(Transform) && v.ValueKind == JsonValueKind.Array)
            {
                var place = new GameObject(name);
                place.transform.position = Vec(v);
                return place.transform;
            }
            // Any other value for a component or GameObject field, such as null, gets a blank.
            if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) return Blank(t, null, owner, name, depth);
            // Everything else, such as numbers, strings, booleans and serializable classes, comes
            // from JSON with public fields included, so {"type":1,"value":2.5} fills a BaseLevel.
            return v.Deserialize(t, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
