// Part of the Unity engine stand-in: the player loop, which steps frames and runs the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Player
    {
        const float kFrame = 0.02f;
        const int kDragSteps = 5;

        static TextWriter Out { get { return StandIn.Out; } }

        // A drag stopped with `hold`, ended by `release`.
        static List<GameObject> s_HeldTargets;
        static GameObject s_HeldNamed;
        static PointerEventData s_HeldData;

        // Commands from the file args[0], or standard input, each echoed as "> command"; ends at `quit` or the end.
        public static void Run(string[] args)
        {
            TextReader reader = args != null && args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                    Out.WriteLine("> " + line.Trim());
                    if (!Execute(line)) break;
                }
            }
            Out.Flush();
        }

        // One command; false for `quit`. Problems print one line starting "error: " and the run goes on.
        public static bool Execute(string line)
        {
            List<string> a = Split(line);
            if (a.Count == 0) return true;
            try
            {
                return Dispatch(a[0].ToLowerInvariant(), a, RestAfterFirstWord(line));
            }
            catch (Exception e)
            {
                if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Error(e.GetType().Name + ": " + e.Message);
                return true;
            }
        }

        static bool Dispatch(string cmd, List<string> a, string rest)
        {
            switch (cmd)
            {
                case "quit": return false;
                case "wait":
                    float seconds;
                    if (a.Count != 2 || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
                        return Error("usage: wait SECONDS");
                    // In the background no frames run; the time passes in the world (the game may read the clock).
                    if (EngineLoop.Paused) System.Threading.Thread.Sleep((int)(seconds * 1000));
                    else Frames((int)Math.Round(seconds / kFrame));
                    return true;
                case "show": Show(); return true;
                case "click": Click(Unquote(rest)); return true;
                case "type": Type(a); return true;
                case "tap":
                    float[] t = Numbers(a, 1, 2);
                    if (t == null) return Error("usage: tap X Y");
                    Tap(new Vector2(t[0], t[1]));
                    return true;
                case "drag": Drag(a); return true;
                case "release":
                    if (s_HeldData == null) return Error("no drag is held");
                    EndDrag(s_HeldTargets, s_HeldNamed, s_HeldData);
                    return true;
                case "hit": Contact(a, false); return true;
                case "trigger": Contact(a, true); return true;
                case "pause": EngineLoop.SendApplicationPause(true); return true;
                case "resume": EngineLoop.SendApplicationPause(false); return true;
                case "key":
                    if (a.Count != 2 || a[1].ToLowerInvariant() != "escape") return Error("unknown key '" + rest + "' (known: escape)");
                    Input.SimulateKeyUp(KeyCode.Escape);
                    Frames(1);
                    return true;
                case "net":
                    if (a.Count != 2 || (a[1] != "on" && a[1] != "off")) return Error("usage: net on|off");
                    SetNetwork(a[1] == "on");
                    Out.WriteLine("net " + a[1]);
                    return true;
                case "ads":
                    if (a.Count != 2 || (a[1] != "on" && a[1] != "nofill")) return Error("usage: ads on|nofill");
                    StandIn.AdsFill = a[1] == "on";
                    Out.WriteLine("ads " + a[1]);
                    return true;
                case "inspect":
                    GameObject go = Find(Unquote(rest), false);
                    if (go != null) Inspect(go);
                    return true;
                case "prefs": Prefs(); return true;
                default: return Error("unknown command '" + cmd + "'");
            }
        }

        static bool Error(string message)
        {
            Out.WriteLine("error: " + message);
            return true;
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++) EngineLoop.Step();
        }

        // click NAME|PATH: pointer down, up and click on the object (or the nearest parent handling each), then a frame.
        static void Click(string name)
        {
            GameObject go = Find(name, true);
            if (go == null) return;
            // The object's position is used as the pointer position and the events go straight to
            // the object with no raycast, so a control under another one still gets the click; in
            // Unity the event system sends to whatever its raycasters hit.
            PointerEventData data = Pointer(go.transform.position);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
            if (ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler) == null)
                Error("'" + name + "' takes no click");
            Frames(1);
        }

        // type PATH TEXT: the input field's text is set and its end of editing raised, then a frame.
        static void Type(List<string> a)
        {
            if (a.Count < 2) { Error("usage: type PATH TEXT"); return; }
            GameObject go = Find(a[1], true);
            if (go == null) return;
            InputField field = go.GetComponent<InputField>();
            if (field == null || !field.isActiveAndEnabled) { Error("'" + a[1] + "' is not an input field"); return; }
            if (!field.IsInteractable()) { Error("'" + a[1] + "' is not interactable"); return; }
            field.text = a.Count > 2 ? string.Join(" ", a.GetRange(2, a.Count - 2)) : "";
            field.onEndEdit.Invoke(field.text);
            Frames(1);
        }

        static void Tap(Vector2 p)
        {
            List<GameObject> targets = PointerTargets();
            PointerEventData data = Pointer(p);
            // Every pointer target gets these events wherever the tap lands, whereas in Unity only
            // the object hit by the event system's raycast at that point receives them.
            Send(targets, null, data, ExecuteEvents.pointerDownHandler);
            Input.SimulateTouch();
            Frames(1);
            Send(targets, null, data, ExecuteEvents.pointerUpHandler);
            Send(targets, null, data, ExecuteEvents.pointerClickHandler);
            Frames(1);
        }

        // drag [NAME] X0 Y0 X1 Y1 [hold]: down, begin drag, drag steps with a frame after each, then (without hold) end drag, up.
        static void Drag(List<string> a)
        {
            bool hold = a[a.Count - 1] == "hold";
            if (hold) a.RemoveAt(a.Count - 1);
            float[] n = Numbers(a, a.Count - 4, 4);
            if ((a.Count != 5 && a.Count != 6) || n == null) { Error("usage: drag [NAME] X0 Y0 X1 Y1 [hold]"); return; }
            GameObject named = null;
            if (a.Count == 6 && (named = Find(a[1], true)) == null) return;
            List<GameObject> targets = named == null ? PointerTargets() : null;
            Vector2 p0 = new Vector2(n[0], n[1]), p1 = new Vector2(n[2], n[3]);
            PointerEventData data = Pointer(p0);
            Send(targets, named, data, ExecuteEvents.pointerDownHandler);
            Send(targets, named, data, ExecuteEvents.initializePotentialDrag);
            Input.SimulateTouch();
            Frames(1);
            for (int i = 1; i <= kDragSteps; i++)
            {
                data.position = Vector2.Lerp(p0, p1, (float)i / kDragSteps);
                // Begin drag goes out at the first step however short the move, whereas Unity's
                // input module waits until the pointer passes the drag threshold when
                // useDragThreshold is set.
                if (i == 1) Send(targets, named, data, ExecuteEvents.beginDragHandler);
                Send(targets, named, data, ExecuteEvents.dragHandler);
                Input.SimulateTouch();
                Frames(1);
            }
            if (hold)
            {
                s_HeldTargets = targets;
                s_HeldNamed = named;
                s_HeldData = data;
            }
            else EndDrag(targets, named, data);
        }

        // End drag and pointer up at the drag's last position, then a frame.
        static void EndDrag(List<GameObject> targets, GameObject named, PointerEventData data)
        {
            s_HeldData = null;
            Send(targets, named, data, ExecuteEvents.endDragHandler);
            Send(targets, named, data, ExecuteEvents.pointerUpHandler);
            Frames(1);
        }

        static PointerEventData Pointer(Vector2 position)
        {
            return new PointerEventData { position = position, button = PointerEventData.InputButton.Left };
        }

        static void Send<T>(List<GameObject> targets, GameObject named, PointerEventData data, ExecuteEvents.EventFunction<T> f)
            where T : IEventSystemHandler
        {
            if (named != null) ExecuteEvents.ExecuteHierarchy(named, data, f);
            else foreach (GameObject go in targets) ExecuteEvents.Execute(go, data, f);
        }

        // The scene objects that take pointer presses or drags themselves (not the UI controls).
        static List<GameObject> PointerTargets()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (mb is Selectable || !mb.isActiveAndEnabled || result.Contains(mb.gameObject)) continue;
                if (mb is IPointerDownHandler || mb is IPointerUpHandler || mb is IBeginDragHandler || mb is IDragHandler || mb is IEndDragHandler)
                    result.Add(mb.gameObject);
            }
            return result;
        }

        // hit A B / trigger A B, as the contract's physics decisions say.
        static void Contact(List<string> a, bool trigger)
        {
            if (a.Count != 3) { Error("usage: " + a[0] + " A B"); return; }
            GameObject goA = Find(a[1], true), goB = goA == null ? null : Find(a[2], true);
            if (goB == null) return;
            Collider ca = goA.GetComponentInChildren<Collider>(), cb = goB.GetComponentInChildren<Collider>();
            if (ca == null) { Error("'" + a[1] + "' has no collider"); return; }
            if (cb == null) { Error("'" + a[2] + "' has no collider"); return; }
            Rigidbody ra = ca.attachedRigidbody, rb = cb.attachedRigidbody;
            if (trigger)
            {
                // Both objects get OnTriggerEnter with no check of isTrigger, overlap or
                // rigidbodies; Unity sends trigger messages only when one collider is a trigger
                // and one of the pair has a Rigidbody.
                SendPhysics(goA, ra, "OnTriggerEnter", cb);
                SendPhysics(goB, rb, "OnTriggerEnter", ca);
                return;
            }
            if (Resting(ra) && Moving(rb)) Struck(ra, rb);
            else if (Resting(rb) && Moving(ra)) Struck(rb, ra);
            // The one contact point is the midpoint of the two objects' positions, not a point on
            // the collider surfaces as in Unity, and the message goes out even when neither side
            // has a non-kinematic Rigidbody, which Unity requires.
            ContactPoint[] contacts = { new ContactPoint((goA.transform.position + goB.transform.position) * 0.5f) };
            SendPhysics(goA, ra, "OnCollisionEnter", new Collision(cb, rb, contacts));
            SendPhysics(goB, rb, "OnCollisionEnter", new Collision(ca, ra, contacts));
        }

        // The resting body takes on the mover's motion and, pushed above its base, tips over the way it is pushed.
        static void Struck(Rigidbody rest, Rigidbody mover)
        {
            rest.velocity = mover.velocity;
            // Masses and contact geometry play no part, unlike in Unity's solver: a mover at
            // velocity (0,0,2) gives the resting body that velocity plus Cross(up, v) = (2,0,0) of
            // spin about x, which tips its top toward +z.
            rest.angularVelocity = mover.angularVelocity + Vector3.Cross(Vector3.up, mover.velocity);
        }

        static bool Moving(Rigidbody r) { return r != null && !r.IsSleeping(); }
        static bool Resting(Rigidbody r) { return r != null && !r.isKinematic && (r.IsSleeping() || r.velocity == Vector3.zero); }

        // The message goes to the object and to its rigidbody's object, disabled scripts included (Unity's rule).
        static void SendPhysics(GameObject go, Rigidbody body, string message, object arg)
        {
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static float[] Numbers(List<string> a, int from, int count)
        {
            if (from < 1 || a.Count < from + count) return null;
            float[] r = new float[count];
            for (int i = 0; i < count; i++)
                if (!float.TryParse(a[from + i], NumberStyles.Float, CultureInfo.InvariantCulture, out r[i])) return null;
            return r;
        }

        // Words separated by spaces; "double quotes" keep spaces inside one word.
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            System.Text.StringBuilder w = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line ?? "")
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any) words.Add(w.ToString());
                    w.Clear();
                    any = false;
                }
                else { w.Append(ch); any = true; }
            }
            if (any) words.Add(w.ToString());
            return words;
        }

        // The text after the first word, as typed.
        static string RestAfterFirstWord(string line)
        {
            string s = line.Trim();
            int space = s.IndexOf(' ');
            return space < 0 ? "" : s.Substring(space + 1).TrimStart();
        }

        static string Unquote(string s)
        {
            s = s.Trim();
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }
    }
}
