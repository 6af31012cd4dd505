// Stand-in for the Unity engine's host loop, which is not rebuilt: it does what the engine does
// between the scripts' calls. A program or test registers how each scene's objects are built,
// loads the first scene, runs frames for a span of game time and delivers taps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingScene;
        static bool inEndOfFrame;

        /// <summary>What each scene holds: called by scene name when that scene loads.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Runs a coroutine up to its next yield and schedules where it resumes.</summary>
        internal static Coroutine Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (c.routine == null || !c.routine.MoveNext()) return c;
            object yielded = c.routine.Current;
            c.atEndOfFrame = yielded is WaitForEndOfFrame;
            c.resumeFrame = Time.frameCount + (c.atEndOfFrame && !inEndOfFrame ? 0 : 1);
            c.resumeAt = yielded is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            coroutines.Add(c);
            return c;
        }

        static void Resume(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine c in coroutines.Where(c => c.atEndOfFrame == endOfFrame && c.resumeFrame <= Time.frameCount
                && c.resumeAt <= Time.time).ToList())
                if (coroutines.Contains(c)) Step(c);
            inEndOfFrame = false;
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        /// <summary>One frame: a pending scene load, Start, Update, due Invokes, then coroutines.</summary>
        public static void Frame()
        {
            if (pendingScene != null) LoadPendingScene();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb && mb.gameObject.activeInHierarchy) { mb.started = true; mb.Call("Start"); }
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb && mb.gameObject.activeInHierarchy) mb.Call("Update");
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner) due.owner.Call(due.method);
            }
            Resume(false);
            Resume(true);
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - Time.deltaTime / 2f;
            while (Time.time < end) Frame();
        }

        /// <summary>A tap or click on an object, delivered as Unity delivers it.</summary>
        public static void Tap(GameObject tapped) => tapped.SendMessage("OnMouseDown");

        static void LoadPendingScene()
        {
            Scene old = SceneManager.GetActiveScene();
            SceneManager.active = new Scene(pendingScene);
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) g.DestroyNow();
            if (scenes.TryGetValue(SceneManager.active.name, out Action build)) build();
            SceneManager.RaiseActiveSceneChanged(old);
        }

        /// <summary>A fresh start of the program: no objects, no listeners, no stored prefs, time zero.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) g.DestroyNow();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = null;
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Time.time = 0f;
            Time.frameCount = 0;
        }
    }
}
