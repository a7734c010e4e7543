// Stand-in for the Unity engine, written for this project: the player loop that the host drives, one
// frame at a time, in Unity's order. Unity sets no order between the scripts of different objects;
// this one sends Start, Update and OnGUI to the objects newest first, the components of one object
// in the order they were added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public static class Engine
    {
        /// <summary>
        /// Every object of the loaded scene, in the order it was made.
        /// </summary>
        public static List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The object under the host's pointer and crosshair.
        /// </summary>
        public static GameObject pointed;

        static GameObject hovered, pressed;
        internal static List<Object> destroying = new List<Object>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Ends every object of the current scene.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects)
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            coroutines.Clear();
            destroying.Clear();
            pointed = hovered = pressed = null;
        }

        /// <summary>
        /// One frame: Start, mouse messages, Update, coroutines, bodies, OnGUI, then what was
        /// destroyed goes. Start, Update and OnGUI go to the objects newest first.
        /// </summary>
        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            Time.time = Time.frameCount * Time.deltaTime;
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour script in Scripts())
                {
                    if (!script.started && script.isActiveAndEnabled)
                    {
                        script.started = true;
                        Send(script, "Start");
                        started = true;
                    }
                }
            }
            SendMouseEvents();
            Run("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy || !coroutines.Contains(c))
                {
                    coroutines.Remove(c);
                }
                else if (Time.time + 1e-4f >= c.resumeAt && !Step(c))
                {
                    coroutines.Remove(c);
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic && go.activeInHierarchy)
                {
                    // Bodies move only by their velocity, once per frame after Update, with no
                    // gravity or collision here. Unity's physics steps in FixedUpdate time,
                    // applies gravity when useGravity is set and resolves collisions.
                    go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
                }
            }
            GUI.drawn.Clear();
            Run("OnGUI");
            foreach (Object o in destroying.ToArray())
            {
                if (o is GameObject go)
                {
                    if (go.transform.parent != null)
                    {
                        go.transform.parent.children.Remove(go.transform);
                    }
                    // A destroyed object and its children simply leave the list, and no OnDisable
                    // or OnDestroy is sent. Unity sends both before removing them.
                    End(go);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            destroying.Clear();
        }

        /// <summary>
        /// The pointed object, when it is active and its collider enabled.
        /// </summary>
        public static GameObject Hit()
        {
            if (pointed == null || !pointed.activeInHierarchy)
            {
                return null;
            }
            Collider collider = pointed.GetComponent<Collider>();
            return collider != null && collider.enabled ? pointed : null;
        }

        /// <summary>
        /// Prints a script's exception as Unity's console would, and play goes on.
        /// </summary>
        public static void Report(Exception e, string where)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => c.owner == owner);
        }

        static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Report(e, c.owner.GetType().Name + " coroutine");
                return false;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds resumes on the next frame here, a nested
            // coroutine or WaitForEndOfFrame included. Unity instead waits for the nested
            // coroutine to finish, or for the end of the frame.
            c.resumeAt = Time.time + (wait != null ? wait.seconds : Time.deltaTime / 2);
            return true;
        }

        static void SendMouseEvents()
        {
            GameObject hit = Hit();
            if (Input.mouseDown)
            {
                if (hit != null)
                {
                    pressed = hit;
                    SendAll(hit, "OnMouseDown");
                }
            }
            else if (Input.mouseUp)
            {
                if (pressed != null)
                {
                    SendAll(pressed, "OnMouseUp");
                }
                pressed = null;
            }
            else if (Input.mouseHeld && pressed != null)
            {
                SendAll(pressed, "OnMouseDrag");
            }
            if (hovered != null && hovered != hit)
            {
                SendAll(hovered, "OnMouseExit");
            }
            // Only OnMouseDown, OnMouseUp, OnMouseDrag, OnMouseOver and OnMouseExit go out here.
            // Unity also sends OnMouseEnter when the pointer arrives and OnMouseUpAsButton when
            // the button is released over the pressed object.
            hovered = hit;
            if (hit != null)
            {
                SendAll(hit, "OnMouseOver");
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in Enumerable.Reverse(objects))
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour script)
                    {
                        scripts.Add(script);
                    }
                }
            }
            return scripts;
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && script.isActiveAndEnabled)
                {
                    Send(script, message);
                }
            }
        }

        static void SendAll(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour script)
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// Calls the script's own method of that name, private or not, if it has one.
        /// </summary>
        static void Send(MonoBehaviour script, string message)
        {
            Type type = script.GetType();
            MethodInfo method;
            if (!messages.TryGetValue((type, message), out method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                // A Start or other message that returns IEnumerator only has its iterator made and
                // dropped here, so its body never runs. Unity runs such a Start as a coroutine.
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, type.Name + "." + message);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
        }

        static void End(GameObject go)
        {
            MarkDestroyed(go);
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                End(child.gameObject);
            }
        }
    }
}
