// Part of the Unity engine stand-in: the player's view of the scene (finding objects, `show`, `inspect`, `prefs`).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Player
    {
        // By name or path "A/B/C" (matched at the end of an object's path; "(Clone)" may be left out):
        // in the open windows, topmost first, then in the whole scene. Prints the error and gives null.
        static GameObject Find(string path, bool activeOnly)
        {
            string trimmed = path.Trim().Trim('/');
            if (trimmed.Length == 0) { Error("no object ''"); return null; }
            string[] segs = trimmed.Split('/');
            List<GameObject> found = new List<GameObject>();
            List<GameObject> windows = Windows();
            if (windows != null)
                for (int i = windows.Count - 1; i >= 0; i--) Collect(windows[i].transform, segs, found);
            foreach (GameObject root in Roots()) Collect(root.transform, segs, found);
            // An active match comes first, but when activeOnly is false an inactive match is still
            // returned, unlike Unity's GameObject.Find, which gives only active objects.
            foreach (GameObject go in found)
                if (go.activeInHierarchy) return go;
            if (found.Count == 0) Error("no object '" + path + "'");
            else if (activeOnly) Error("'" + path + "' is inactive");
            else return found[0];
            return null;
        }

        static void Collect(Transform t, string[] segs, List<GameObject> found)
        {
            Transform cur = t;
            for (int k = segs.Length - 1; k >= 0 && cur != null; k--, cur = cur.parent)
            {
                if (cur.name != segs[k] && Strip(cur.name) != segs[k]) break;
                if (k == 0 && !found.Contains(t.gameObject)) found.Add(t.gameObject);
            }
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), segs, found);
        }

        static string Strip(string name)
        {
            while (name.EndsWith("(Clone)")) name = name.Substring(0, name.Length - 7).TrimEnd();
            return name;
        }

        // The live root objects of the loaded scenes, kept ones included.
        static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Runtime.GameObjects.ToArray())
                if (!go.m_Destroyed && !go.m_IsAsset && go.transform.parent == null) roots.Add(go);
            return roots;
        }

        // The active children of the active "RootWindow", top last; null when there is no window root.
        static List<GameObject> Windows()
        {
            GameObject root = GameObject.Find("RootWindow");
            if (root == null) return null;
            List<GameObject> windows = new List<GameObject>();
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GameObject w = root.transform.GetChild(i).gameObject;
                if (w.activeSelf) windows.Add(w);
            }
            return windows;
        }

        // window NAME [(hidden)], then its active controls: button PATH [(not interactable)] / toggle PATH on|off /
        // input PATH "TEXT" / text PATH "TEXT", paths under the window.
        static void Show()
        {
            List<GameObject> windows = Windows();
            if (windows == null) { Error("no window root"); return; }
            if (windows.Count == 0) Out.WriteLine("no open windows");
            foreach (GameObject w in windows)
            {
                CanvasGroup group = w.GetComponent<CanvasGroup>();
                Out.WriteLine("window " + Strip(w.name) + (group != null && group.alpha <= 0f ? " (hidden)" : ""));
                for (int i = 0; i < w.transform.childCount; i++) ShowControls(w.transform.GetChild(i), "");
            }
        }

        static void ShowControls(Transform t, string parentPath)
        {
            if (!t.gameObject.activeSelf) return;
            string path = parentPath + Strip(t.name);
            foreach (Component c in t.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (b == null || !b.isActiveAndEnabled) continue;
                if (c is Button) Out.WriteLine("  button " + path + (((Button)c).IsInteractable() ? "" : " (not interactable)"));
                else if (c is Toggle) Out.WriteLine("  toggle " + path + (((Toggle)c).isOn ? " on" : " off"));
                else if (c is InputField) Out.WriteLine("  input " + path + " " + Quote(((InputField)c).text));
                else if (c is Text) Out.WriteLine("  text " + path + " " + Quote(((Text)c).text));
            }
            for (int i = 0; i < t.childCount; i++) ShowControls(t.GetChild(i), path + "/");
        }

        static string Quote(string s)
        {
            return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "") + "\"";
        }

        static string FullPath(Transform t)
        {
            return t.parent == null ? t.name : FullPath(t.parent) + "/" + t.name;
        }

        // object PATH active=B self=B layer=N tag=T / position (..) rotation (..) scale (..) /
        // one line a component: "  Type: member=value ..." (" (disabled)" after a disabled one).
        static void Inspect(GameObject go)
        {
            Transform t = go.transform;
            Out.WriteLine("object " + FullPath(t) + " active=" + Lower(go.activeInHierarchy) + " self=" + Lower(go.activeSelf)
                + " layer=" + go.layer + " tag=" + go.tag);
            Out.WriteLine("  position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Transform) continue;
                Behaviour b = c as Behaviour;
                List<string> parts = new List<string>(), seen = new List<string>();
                for (Type type = c.GetType(); type != null && type != typeof(Component) && type != typeof(Behaviour)
                    && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                    foreach (FieldInfo f in type.GetFields(flags))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && !seen.Contains(f.Name))
                        {
                            seen.Add(f.Name);
                            parts.Add(f.Name + "=" + Short(f.GetValue(c)));
                        }
                    foreach (PropertyInfo p in type.GetProperties(flags))
                    {
                        if (!p.CanRead || p.GetIndexParameters().Length > 0 || p.Name.StartsWith("material")) continue;
                        if (typeof(Delegate).IsAssignableFrom(p.PropertyType) || seen.Contains(p.Name)) continue;
                        seen.Add(p.Name);
                        try { parts.Add(p.Name + "=" + Short(p.GetValue(c))); }
                        catch (Exception) { }
                    }
                }
                LineRenderer line = c as LineRenderer;
                for (int i = 0; line != null && i < line.positionCount; i++) parts.Add(line.GetPosition(i).ToString());
                Out.WriteLine("  " + c.GetType().Name + (b != null && !b.enabled ? " (disabled)" : "") + ":"
                    + (parts.Count > 0 ? " " + string.Join(" ", parts) : ""));
            }
        }

        static string Lower(bool b) { return b ? "true" : "false"; }

        static string Short(object v)
        {
            if (v == null) return "null";
            Object o = v as Object;
            if ((object)o != null) return o == null ? "null" : Quote(o.name);
            if (v is string) return Quote((string)v);
            if (v is bool) return Lower((bool)v);
            if (v is float || v is double)
            {
                double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                return d.ToString(Math.Abs(d) < 1e6 ? "0.###" : "0.##E+0", CultureInfo.InvariantCulture);
            }
            if (v is ICollection) return "[" + ((ICollection)v).Count + "]";
            string s = Convert.ToString(v, CultureInfo.InvariantCulture) ?? "";
            if (s == v.GetType().FullName) s = v.GetType().Name;
            return s.Length > 40 ? s.Substring(0, 40) + "..." : s;
        }

        // prefs N, then "  KEY = VALUE" a line, sorted by key (strings quoted).
        static void Prefs()
        {
            List<KeyValuePair<string, object>> entries = StandIn.PlayerPrefsEntries();
            Out.WriteLine("prefs " + entries.Count);
            foreach (KeyValuePair<string, object> e in entries)
                Out.WriteLine("  " + e.Key + " = " + (e.Value is string ? Quote((string)e.Value) : Short(e.Value)));
        }

        static void SetNetwork(bool on)
        {
            Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        }
    }
}
