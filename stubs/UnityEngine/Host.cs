// A stand-in for the Unity engine's run-time: scene loading, the frame loop with its main thread,
// input as a player gives it and a text screen. The host (the player, or a test) registers the scenes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace UnityEngine
{
    public static class Host
    {
        private class Invocation
        {
            public MonoBehaviour behaviour;
            public string methodName;
            public float time;
        }

        // главный поток: продолжения async-вызовов выполняются в цикле кадров, как в Unity
        private class MainThreadContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(callback, state));
            }

            public override SynchronizationContext CreateCopy() { return this; }

            public void drain()
            {
                KeyValuePair<SendOrPostCallback, object> item;
                // A callback posted while draining runs in the same pass, since the loop empties
                // the queue; Unity's context leaves such callbacks for the next frame.
                while (queue.TryDequeue(out item)) { run(() => item.Key(item.Value)); }
            }
        }

        private static Dictionary<string, Func<GameObject[]>> scenes = new Dictionary<string, Func<GameObject[]>>();
        private static List<GameObject> roots = new List<GameObject>();
        private static List<Invocation> invocations = new List<Invocation>();
        private static MainThreadContext context;
        private static Stopwatch clock;
        private static string pendingScene;
        private static KeyCode pendingKey;
        internal static KeyCode key;
        internal static GameObject hovered;

        public static string sceneName { get; private set; }
        public static bool quitting { get; private set; }
        public static Action<string> output = Console.WriteLine;

        public static void registerScene(string name, Func<GameObject[]> build) { scenes[name] = build; }

        public static void registerResource(string path, Object resource) { Resources.registered[path] = resource; }

        public static void start(string firstScene)
        {
            context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(context);
            clock = Stopwatch.StartNew();
            Time.time = 0;
            quitting = false;
            pendingScene = null;
            loadScene(firstScene);
        }

        /* - - - - - - - - - - - - - - сцена - - - - - - - - - - - - - - */

        internal static void addRoot(GameObject gameObject) { if (!roots.Contains(gameObject)) { roots.Add(gameObject); } }

        internal static void removeRoot(GameObject gameObject) { roots.Remove(gameObject); }

        internal static void requestScene(string name) { pendingScene = name; }

        internal static IEnumerable<GameObject> activeObjects()
        {
            var found = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) { collectActive(root, found); }
            return found;
        }

        private static void collectActive(GameObject gameObject, List<GameObject> found)
        {
            if (!gameObject.activeSelf) { return; }
            found.Add(gameObject);
            foreach (Transform child in gameObject.transform.children.ToList()) { collectActive(child.gameObject, found); }
        }

        private static List<MonoBehaviour> behaviours()
        {
            return activeObjects().SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void loadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            roots.Clear();
            invocations.Clear();
            hovered = null;
            EventSystem.current = null;
            sceneName = name;
            roots.AddRange(scenes[name]());

            List<MonoBehaviour> loaded = behaviours();
            foreach (MonoBehaviour behaviour in loaded) { awake(behaviour); }
            foreach (MonoBehaviour behaviour in loaded) { startBehaviour(behaviour); }
        }

        private static void awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) { return; }
            behaviour.awoken = true;
            send(behaviour, "Awake");
        }

        private static void startBehaviour(MonoBehaviour behaviour)
        {
            if (behaviour.started) { return; }
            behaviour.started = true;
            send(behaviour, "Start");
        }

        /* - - - - - - - - - - - - - - кадры - - - - - - - - - - - - - - */

        public static void frame()
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = now - Time.time;
            Time.time = now;
            key = pendingKey;
            pendingKey = KeyCode.None;

            context.drain();

            List<MonoBehaviour> active = behaviours();
            // Behaviours cannot be disabled here, so every one on an active object gets Awake,
            // Start and Update; Unity skips Start and Update for a disabled script.
            foreach (MonoBehaviour behaviour in active) { awake(behaviour); startBehaviour(behaviour); }
            // Only Update is sent each frame; Unity also runs FixedUpdate, LateUpdate and
            // coroutines, which have no counterpart here.
            foreach (MonoBehaviour behaviour in active) { send(behaviour, "Update"); }

            foreach (Invocation invocation in invocations.Where(item => item.time <= now).ToList())
            {
                invocations.Remove(invocation);
                send(invocation.behaviour, invocation.methodName);
            }
            key = KeyCode.None;

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                loadScene(name);
            }
        }

        public static void runFrames(int count)
        {
            for (int i = 0; i < count && !quitting; i++)
            {
                frame();
                Thread.Sleep(15);
            }
        }

        public static void wait(double seconds)
        {
            var timer = Stopwatch.StartNew();
            while (timer.Elapsed.TotalSeconds < seconds && !quitting)
            {
                frame();
                Thread.Sleep(15);
            }
        }

        internal static void invoke(MonoBehaviour behaviour, string methodName, float delay)
        {
            invocations.Add(new Invocation { behaviour = behaviour, methodName = methodName, time = Time.time + delay });
        }

        internal static void quit()
        {
            foreach (MonoBehaviour behaviour in behaviours()) { send(behaviour, "OnApplicationQuit"); }
            quitting = true;
        }

        internal static void log(string message) { output(message); }

        // сообщение Unity (Awake, Start, Update, OnMouseDown ...), в том числе приватное
        private static void send(object target, string methodName)
        {
            MethodInfo method = findMessage(target.GetType(), methodName);
            if (method != null) { run(() => method.Invoke(target, null)); }
        }

        private static MethodInfo findMessage(Type type, string methodName)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                // Type.EmptyTypes matches only parameterless methods, so a message that takes an
                // argument, such as OnCollisionEnter(Collision), is never found here, unlike in
                // Unity.
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) { return method; }
            }
            return null;
        }

        // исключение скрипта печатается, как в консоли Unity, и цикл продолжается
        private static void run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                while (exception is TargetInvocationException && exception.InnerException != null) { exception = exception.InnerException; }
                log(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
            }
        }

        /* - - - - - - - - - - - - - - ввод - - - - - - - - - - - - - - */

        public static GameObject find(string path)
        {
            List<GameObject> active = activeObjects().ToList();
            return active.FirstOrDefault(gameObject => pathOf(gameObject) == path)
                ?? active.FirstOrDefault(gameObject => pathOf(gameObject).EndsWith("/" + path));
        }

        public static string pathOf(GameObject gameObject)
        {
            Transform parent = gameObject.transform.parent;
            return parent == null ? gameObject.name : pathOf(parent.gameObject) + "/" + gameObject.name;
        }

        public static bool click(string path, bool right = false)
        {
            GameObject target = find(path);
            if (target == null) { return false; }
            var eventData = new PointerEventData(EventSystem.current) { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left, pointerEnter = target };

            if (EventSystem.current != null)
            {
                Transform selectable = chain(target).FirstOrDefault(transform => transform.GetComponent<Selectable>() != null);
                EventSystem.current.SetSelectedGameObject(selectable == null ? null : selectable.gameObject);
            }
            // OnMouseDown goes to the target whether or not it has a collider, and no OnMouseUp
            // follows, unlike Unity, which needs a Collider and sends both.
            sendAll(target, "OnMouseDown");
            foreach (Transform transform in chain(target))
            {
                List<IPointerClickHandler> handlers = transform.gameObject.components.OfType<IPointerClickHandler>().ToList();
                foreach (IPointerClickHandler handler in handlers) { run(() => handler.OnPointerClick(eventData)); }
                if (handlers.Count > 0) { break; }
            }
            return true;
        }

        public static bool enter(string path)
        {
            GameObject target = find(path);
            if (target == null) { return false; }
            hovered = target;
            var eventData = new PointerEventData(EventSystem.current) { pointerEnter = target };
            foreach (Transform transform in chain(target))
            {
                foreach (IPointerEnterHandler handler in transform.gameObject.components.OfType<IPointerEnterHandler>().ToList()) { run(() => handler.OnPointerEnter(eventData)); }
            }
            sendAll(target, "OnMouseEnter");
            return true;
        }

        public static bool exit(string path)
        {
            GameObject target = find(path);
            if (target == null) { return false; }
            var eventData = new PointerEventData(EventSystem.current) { pointerEnter = target };
            foreach (Transform transform in chain(target))
            {
                foreach (IPointerExitHandler handler in transform.gameObject.components.OfType<IPointerExitHandler>().ToList()) { run(() => handler.OnPointerExit(eventData)); }
            }
            sendAll(target, "OnMouseExit");
            hovered = null;
            return true;
        }

        // набор текста заменяет текст поля, затем конец редактирования
        public static bool type(string path, string text)
        {
            GameObject target = find(path);
            InputField field = target == null ? null : target.GetComponent<InputField>();
            if (field == null) { return false; }
            if (EventSystem.current != null) { EventSystem.current.SetSelectedGameObject(target); }
            run(() => field.text = text);
            run(() => field.onEndEdit.Invoke(field.text));
            return true;
        }

        public static bool choose(string path, int index)
        {
            GameObject target = find(path);
            Dropdown dropdown = target == null ? null : target.GetComponent<Dropdown>();
            if (dropdown == null) { return false; }
            run(() => dropdown.value = index);
            return true;
        }

        // клавиша нажата в течение следующего кадра
        public static void press(KeyCode pressed) { pendingKey = pressed; }

        private static IEnumerable<Transform> chain(GameObject target)
        {
            for (Transform transform = target.transform; transform != null; transform = transform.parent) { yield return transform; }
        }

        private static void sendAll(GameObject target, string methodName)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) { send(behaviour, methodName); }
        }

        /* - - - - - - - - - - - - - - экран - - - - - - - - - - - - - - */

        public static string screen()
        {
            var text = new StringBuilder();
            text.AppendLine("сцена " + sceneName);
            GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
            if (selected != null) { text.AppendLine("выбрано " + pathOf(selected)); }
            foreach (GameObject gameObject in activeObjects())
            {
                text.AppendLine((pathOf(gameObject) + describe(gameObject)).Replace("\n", " / "));
            }
            return text.ToString();
        }

        private static string describe(GameObject gameObject)
        {
            var text = new StringBuilder();
            foreach (Component component in gameObject.components)
            {
                if (component is Text) { text.Append($"  text \"{((Text)component).text}\" size {((Text)component).fontSize}"); }
                if (component is TextMeshProUGUI) { text.Append($"  text \"{((TextMeshProUGUI)component).text}\""); }
                if (component is TextMesh) { text.Append($"  text \"{((TextMesh)component).text}\""); }
                if (component is InputField) { text.Append($"  input \"{((InputField)component).text}\""); }
                if (component is Dropdown) { text.Append($"  dropdown [{string.Join(" | ", ((Dropdown)component).options)}] {((Dropdown)component).value}"); }
                if (component is Toggle) { text.Append("  toggle " + (((Toggle)component).isOn ? "on" : "off")); }
                if (component is Slider) { text.Append("  slider " + ((Slider)component).value); }
                if (component is Button) { text.Append("  button"); }
                if (component is Image && ((Image)component).sprite != null) { text.Append("  sprite " + ((Image)component).sprite.name); }
                if (component is Renderer && ((Renderer)component).material != null) { text.Append("  material " + ((Renderer)component).material.name); }
                if (component is Graphic && ((Graphic)component).colorSet) { text.Append("  color " + ((Graphic)component).color); }
            }
            List<MonoBehaviour> scripts = gameObject.components.OfType<MonoBehaviour>().Where(behaviour => !(behaviour is Selectable)).ToList();
            if (scripts.Any(behaviour => behaviour is IPointerClickHandler || findMessage(behaviour.GetType(), "OnMouseDown") != null)) { text.Append("  [click]"); }
            if (scripts.Any(behaviour => behaviour is IPointerEnterHandler || findMessage(behaviour.GetType(), "OnMouseEnter") != null)) { text.Append("  [hover]"); }
            if (gameObject.transform.localPosition != Vector3.zero) { text.Append("  at " + gameObject.transform.position); }
            if (gameObject.transform.eulerAngles.z != 0) { text.Append("  rotation " + Math.Round(gameObject.transform.eulerAngles.z)); }
            return text.ToString();
        }
    }
}
