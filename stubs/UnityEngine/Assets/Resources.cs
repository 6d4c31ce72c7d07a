// Part of the Unity engine stand-in: Resources, loading the game's data and views from Assets/Resources/<path>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;
using UnityEngine.U2D;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Type[] s_ArtTypes = { typeof(Sprite), typeof(Texture2D), typeof(AudioClip), typeof(Shader), typeof(Material), typeof(AnimationClip), typeof(SpriteAtlas) };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            Object o;
            if (s_Cache.TryGetValue(key, out o)) return o;
            Object data = LoadData(path);
            if (data != null)
            {
                if (type.IsInstanceOfType(data)) return data;
                GameObject go = data as GameObject;
                if ((object)go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            // A missing asset of an art type, such as a sprite, texture, sound, shader, material,
            // clip or atlas, gives a named placeholder here and is cached. A missing component
            // under "Particles/" gives a new template object. Unity's Resources.Load returns null
            // for any path that has no asset.
            if (Array.Exists(s_ArtTypes, art => art.IsAssignableFrom(type))) o = Placeholder(path, type);
            else if (typeof(Component).IsAssignableFrom(type) && path.StartsWith("Particles/", StringComparison.Ordinal))
                o = ParticleTemplate(path, type);
            if (o != null) s_Cache[key] = o;
            return o;
        }

        /// <summary>
        /// In this stub, unloading only drops every cache entry that holds this object, so the next
        /// Load builds a new one. Unity instead frees the loaded asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> p in s_Cache)
                if (ReferenceEquals(p.Value, assetToUnload)) keys.Add(p.Key);
            foreach (string k in keys) s_Cache.Remove(k);
        }

        // ---- placeholders for art that is not there ----

        static Object Placeholder(string path, Type type)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            Texture2D tex = o as Texture2D;
            string png = Path.Combine(Root, path + ".png");
            if (tex != null && File.Exists(png)) tex.LoadImage(File.ReadAllBytes(png));
            return o;
        }

        // A particle effect that is not there: a template object holding the component (ParticleSystem lasts 1 s).
        static Object ParticleTemplate(string path, Type type)
        {
            Runtime.BuildingAssets++;
            try { return new GameObject(FileName(path)).AddComponent(type); }
            finally { Runtime.BuildingAssets--; }
        }

        // ---- data files ----

        sealed class Context
        {
            public string File;
            public GameObject Root;
        }

        static Exception Error(Context ctx, string message) { return new InvalidDataException("Resources: " + ctx.File + ": " + message); }

        static Object LoadData(string path)
        {
            Object cached;
            if (s_Cache.TryGetValue(path, out cached)) return cached;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            Context ctx = new Context { File = file };
            JObject j;
            try { j = JObject.Parse(File.ReadAllText(file)); }
            catch (JsonException e) { throw new InvalidDataException("Resources: malformed file " + file + ": " + e.Message, e); }
            try
            {
                if (j["type"] != null && j["components"] == null) return LoadAsset(path, j, ctx);
                return LoadPrefab(path, j, ctx);
            }
            catch (Exception e)
            {
                s_Cache.Remove(path);
                if (e is InvalidDataException) throw;
                throw new InvalidDataException("Resources: " + file + ": " + e.Message, e);
            }
        }

        static string FileName(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

        static Object LoadAsset(string path, JObject j, Context ctx)
        {
            Type t = ResolveType((string)j["type"], typeof(Object), ctx);
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = FileName(path);
            s_Cache[path] = asset;
            FillMembers(asset, j["fields"] as JObject, ctx);
            ScriptableObject so = asset as ScriptableObject;
            if (so != null) so.SendLoaded();
            return asset;
        }

        static Object LoadPrefab(string path, JObject j, Context ctx)
        {
            Runtime.BuildingAssets++;
            try
            {
                List<KeyValuePair<object, JObject>> pending = new List<KeyValuePair<object, JObject>>();
                GameObject root = BuildNode(j, null, FileName(path), ctx, pending);
                ctx.Root = root;
                s_Cache[path] = root;
                foreach (KeyValuePair<object, JObject> p in pending) FillMembers(p.Key, p.Value, ctx);
                return root;
            }
            finally { Runtime.BuildingAssets--; }
        }

        static GameObject BuildNode(JObject n, Transform parent, string defaultName, Context ctx, List<KeyValuePair<object, JObject>> pending)
        {
            GameObject go = new GameObject((string)n["name"] ?? defaultName);
            if (n["layer"] != null) go.layer = (int)n["layer"];
            if (n["tag"] != null) go.tag = (string)n["tag"];
            if (n["active"] != null) go.m_ActiveSelf = (bool)n["active"];

            if (parent is RectTransform) go.UseRectTransform();   // under a UI object, as in Unity
            if (parent != null) go.transform.SetParentRaw(parent);
            if (n["position"] != null) go.transform.localPosition = (Vector3)ConvertValue(n["position"], typeof(Vector3), ctx);
            if (n["euler"] != null) go.transform.localEulerAngles = (Vector3)ConvertValue(n["euler"], typeof(Vector3), ctx);
            if (n["scale"] != null) go.transform.localScale = (Vector3)ConvertValue(n["scale"], typeof(Vector3), ctx);

            // A listed component that AddComponent already made (RequireComponent) is taken, not added twice.
            List<Component> claimed = new List<Component>();
            foreach (JToken comp in n["components"] as JArray ?? new JArray())
            {
                Type t = ResolveType((string)comp["type"], typeof(Component), ctx);
                Component c = null;
                if (t == typeof(RectTransform)) c = go.UseRectTransform();
                else if (t == typeof(Transform)) c = go.transform;
                else
                {
                    foreach (Component existing in go.m_Components)
                        if (existing.GetType() == t && !claimed.Contains(existing)) { c = existing; break; }
                    if (c == null) c = go.AddComponent(t);
                }
                claimed.Add(c);
                JObject fields = comp["fields"] as JObject;
                if (fields != null) pending.Add(new KeyValuePair<object, JObject>(c, fields));
            }

            JArray children = n["children"] as JArray;
            if (children != null)
                foreach (JToken child in children)
                    BuildNode((JObject)child, go.transform, "GameObject", ctx, pending);
            return go;
        }

        // ---- members and values ----

        static void FillMembers(object target, JObject fields, Context ctx)
        {
            if (fields == null) return;
            Type t = target.GetType();
            foreach (KeyValuePair<string, JToken> p in fields)
            {
                FieldInfo f = Serialization.FindSerializedField(t, p.Key);
                PropertyInfo prop = f == null ? FindProperty(t, p.Key) : null;
                Type memberType = f != null ? f.FieldType : prop != null ? prop.PropertyType : null;
                if (memberType != null && typeof(UnityEventBase).IsAssignableFrom(memberType))
                {
                    // The existing instance (made if null) takes the persistent calls.
                    UnityEventBase ev = (UnityEventBase)(f != null ? f.GetValue(target) : prop.GetValue(target));
                    if (ev == null)
                    {
                        ev = (UnityEventBase)Activator.CreateInstance(memberType, true);
                        if (f != null) f.SetValue(target, ev);
                        else if (prop.CanWrite) prop.SetValue(target, ev);
                        else throw Error(ctx, t.Name + "." + p.Key + " is null and cannot be set");
                    }
                    FillEvent(ev, p.Value, ctx);
                }
                else if (f != null) f.SetValue(target, ConvertValue(p.Value, f.FieldType, ctx));
                else if (prop != null && prop.SetMethod != null && prop.SetMethod.IsPublic) prop.SetValue(target, ConvertValue(p.Value, prop.PropertyType, ctx));
                else throw Error(ctx, t.Name + " has no serialized field or settable property '" + p.Key + "'");
            }
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        static void FillEvent(UnityEventBase ev, JToken tok, Context ctx)
        {
            JArray calls = tok as JArray;
            if (calls == null) throw Error(ctx, "an event takes a list of {target, method, arg}");
            foreach (JToken call in calls)
            {
                string method = (string)call["method"];
                Object target = ResolveReference((string)call["target"], typeof(Object), ctx);
                if (target == null || string.IsNullOrEmpty(method)) throw Error(ctx, "an event call needs a target and a method");
                JToken argTok = call["arg"];
                bool hasArg = argTok != null;
                MethodInfo m;
                if (UnityEventBase.ResolveReceiver(target, method, hasArg ? 1 : 0, out m) == null)
                    throw Error(ctx, "no method '" + method + "' on " + target.name);
                object arg = null;
                if (hasArg)
                {
                    string s = argTok.Type == JTokenType.String ? (string)argTok : null;
                    if (s != null && s.Length > 0 && (s[0] == '#' || s[0] == '@')) arg = ResolveReference(s, typeof(Object), ctx);
                    else if (argTok is JValue) arg = ((JValue)argTok).Value;
                    else throw Error(ctx, "an event argument is a number, a string, a bool or a reference");
                }
                ev.AddPersistentCall(target, method, arg, hasArg);
            }
        }

        static object ConvertValue(JToken tok, Type type, Context ctx)
        {
            if (tok == null || tok.Type == JTokenType.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (tok.Type == JTokenType.String) return ResolveReference((string)tok, type, ctx);
                if (tok is JObject) return Inline((JObject)tok, type, ctx);
                throw Error(ctx, "a " + type.Name + " reference is \"#path\", \"@path\" or an inline object");
            }
            if (type.IsEnum)
            {
                if (tok.Type == JTokenType.String) return Enum.Parse(type, ((string)tok).Replace('|', ','), true);
                return Enum.ToObject(type, (long)tok);
            }
            if (type == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Formatting.None);
            if (type.IsArray)
            {
                JArray arr = AsArray(tok, ctx);
                Array result = Array.CreateInstance(type.GetElementType(), arr.Count);
                for (int i = 0; i < arr.Count; i++) result.SetValue(ConvertValue(arr[i], type.GetElementType(), ctx), i);
                return result;
            }
            if (Serialization.IsList(type))
            {
                JArray arr = AsArray(tok, ctx);
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (JToken e in arr) list.Add(ConvertValue(e, type.GetGenericArguments()[0], ctx));
                return list;
            }
            if (tok is JObject)
            {
                object obj = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
                if (type == typeof(Color) && tok["a"] == null) { Color c = (Color)obj; c.a = 1f; obj = c; }
                FillMembers(obj, (JObject)tok, ctx);
                return obj;
            }
            try { return tok.ToObject(type); }
            catch (Exception e) { throw Error(ctx, "cannot read " + tok.ToString(Formatting.None) + " as " + type.Name + ": " + e.Message); }
        }

        static JArray AsArray(JToken tok, Context ctx)
        {
            JArray arr = tok as JArray;
            if (arr == null) throw Error(ctx, "expected a list, found " + tok.ToString(Formatting.None));
            return arr;
        }

        // "#path" an object of this prefab ("#" its root), "@path" another resource.
        static Object ResolveReference(string s, Type type, Context ctx)
        {
            if (string.IsNullOrEmpty(s)) return null;
            if (s[0] == '#')
            {
                if (ctx.Root == null) throw Error(ctx, "\"" + s + "\" refers into a prefab, but this file is not one");
                Transform t = s == "#" ? ctx.Root.transform : ctx.Root.transform.Find(s.Substring(1));
                if (t == null) throw Error(ctx, "no object at \"" + s + "\"");
                if (type.IsInstanceOfType(t.gameObject)) return t.gameObject;
                Component c = typeof(Component).IsAssignableFrom(type) ? t.gameObject.GetComponent(type) : null;
                if (c == null) throw Error(ctx, "no " + type.Name + " on \"" + s + "\"");
                return c;
            }
            if (s[0] == '@')
            {
                Object o = Load(s.Substring(1), type);
                if (o == null) throw Error(ctx, "no resource " + type.Name + " at \"" + s + "\"");
                return o;
            }
            throw Error(ctx, "a reference is \"#path\" or \"@path\", not \"" + s + "\"");
        }

        // An inline {"name", ...fields} object (a ScriptableObject of the field's type, or "type").
        static Object Inline(JObject j, Type type, Context ctx)
        {
            Type t = j["type"] != null ? ResolveType((string)j["type"], type, ctx) : type;
            if (t.IsAbstract || typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t))
                throw Error(ctx, "cannot make an inline " + t.Name);
            Object o = (Object)Activator.CreateInstance(t, true);
            o.name = (string)j["name"] ?? "";
            JObject fields = new JObject();
            foreach (KeyValuePair<string, JToken> p in j)
                if (p.Key != "name" && p.Key != "type") fields[p.Key] = p.Value;
            FillMembers(o, fields, ctx);
            ScriptableObject so = o as ScriptableObject;
            if (so != null) so.SendLoaded();
            return o;
        }

        // ---- types by name ----

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static bool s_AssembliesLoaded;

        static Type ResolveType(string name, Type baseType, Context ctx)
        {
            if (string.IsNullOrEmpty(name)) throw Error(ctx, "missing \"type\"");
            string key = name + "|" + baseType.FullName;
            Type found;
            if (s_Types.TryGetValue(key, out found)) return found;
            found = FindType(name, baseType);
            if (found == null && !s_AssembliesLoaded)
            {
                // The game's assemblies may not be loaded yet (e.g. under a test host): load what is referenced.
                s_AssembliesLoaded = true;
                LoadReferencedAssemblies();
                found = FindType(name, baseType);
            }
            if (found == null) throw Error(ctx, "unknown " + baseType.Name + " type '" + name + "'");
            s_Types[key] = found;
            return found;
        }

        static Type FindType(string name, Type baseType)
        {
            Type found = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || !baseType.IsAssignableFrom(t) || t.IsAbstract) continue;
                    if (t.FullName == name) return t;
                    if (t.Name == name && found == null) found = t;
                }
            }
            return found;
        }

        static void LoadReferencedAssemblies()
        {
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) { seen.Add(a.GetName().Name); queue.Enqueue(a); }
            while (queue.Count > 0)
            {
                foreach (AssemblyName an in queue.Dequeue().GetReferencedAssemblies())
                {
                    string n = an.Name;
                    if (n.StartsWith("System", StringComparison.Ordinal) || n.StartsWith("Microsoft", StringComparison.Ordinal)
                        || n == "netstandard" || n == "mscorlib" || !seen.Add(n)) continue;
                    try { queue.Enqueue(Assembly.Load(an)); } catch (Exception) { }
                }
            }
            // Also the game's assemblies next to the program that nothing loaded refers to.
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                string n = Path.GetFileNameWithoutExtension(dll);
                if (n.StartsWith("System", StringComparison.Ordinal) || n.StartsWith("Microsoft", StringComparison.Ordinal) || !seen.Add(n)) continue;
                try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
            }
        }
    }
}
