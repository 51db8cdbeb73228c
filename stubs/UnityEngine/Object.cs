// A stand-in for the Unity engine: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            // For a component, original as GameObject is null; Unity would copy the component's
            // whole object and return the copied component.
            GameObject clone = Cloner.cloneHierarchy(original as GameObject);
            clone.name = original.name + "(Clone)";
            Host.addRoot(clone);
            return clone as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            GameObject gameObject = clone as GameObject;
            gameObject.transform.position = position;
            gameObject.transform.localRotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once, unlike Unity, which destroys it after the
            // current Update loop.
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.SetParent(null);
                Host.removeRoot(gameObject);
                gameObject.destroyed = true;
            }
            Component component = obj as Component;
            if (component != null && component.gameObject != null && !(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
        }

        internal Object cloneShallow() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;
        private Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            // Each object gets a RectTransform and is in no root list, so the host updates it only
            // once parented into the scene; Unity uses a plain Transform and adds new objects to
            // the active scene.
            ownTransform = new RectTransform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T) { return (T)(object)component; }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            collect(this, found);
            return found.ToArray();
        }

        private static void collect<T>(GameObject gameObject, List<T> found)
        {
            if (!gameObject.activeSelf) { return; }
            found.AddRange(gameObject.components.OfType<T>());
            foreach (Transform child in gameObject.transform.children) { collect(child.gameObject, found); }
        }

        // активный объект загруженной сцены по имени
        public static GameObject Find(string name)
        {
            // Compares whole names, unlike Unity, which treats a name containing '/' as a path.
            return Host.activeObjects().FirstOrDefault(gameObject => gameObject.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject == null ? base.name : gameObject.name; }
            set { if (gameObject == null) { base.name = value; } else { gameObject.name = value; } }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        // вызывает метод позже, в цикле кадров
        public void Invoke(string methodName, float time)
        {
            Host.invoke(this, methodName, time);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            // Positions just add up along the parents, ignoring parent rotation and scale, which
            // Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            if (parentTransform != null) { parentTransform.children.Remove(this); }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                // SetParent(null) does not add the object back as a root, so it drops out of the
                // host's scene, unlike Unity, where it becomes a root.
                Host.removeRoot(gameObject);
            }
            if (worldPositionStays) { position = worldPosition; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }

        // дочерний объект по имени или пути "a/b", неактивные тоже
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(child => child.name == part);
                if (current == null) { return null; }
            }
            return current;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    // Instantiate: копия всей иерархии, ссылки внутри неё указывают на копии
    internal static class Cloner
    {
        public static GameObject cloneHierarchy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = copy(original, map);
            foreach (object component in map.Values.OfType<Component>().ToList()) { remap(component, map); }
            clone.transform.parentTransform = null;
            return clone;
        }

        private static GameObject copy(GameObject original, Dictionary<object, object> map)
        {
            var clone = (GameObject)original.cloneShallow();
            map[original] = clone;
            clone.components = new List<Component>();
            foreach (Component component in original.components)
            {
                var componentClone = (Component)component.cloneShallow();
                var behaviour = componentClone as MonoBehaviour;
                if (behaviour != null) { behaviour.awoken = false; behaviour.started = false; }
                map[component] = componentClone;
                clone.components.Add(componentClone);
            }
            foreach (Transform child in original.transform.children) { copy(child.gameObject, map); }
            remap(clone, map);
            return clone;
        }

        private static void remap(object target, Dictionary<object, object> map)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(target);
                    if (value == null) { continue; }
                    if (map.ContainsKey(value))
                    {
                        field.SetValue(target, map[value]);
                    }
                    else if (value is UnityEventBase)
                    {
                        // Each event gets a fresh empty instance, so no listener carries over,
                        // while Unity keeps listeners set in the Inspector.
                        field.SetValue(target, Activator.CreateInstance(value.GetType()));
                    }
                    else if (value is IList && field.FieldType.IsGenericType)
                    {
                        var list = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in (IList)value) { list.Add(item != null && map.ContainsKey(item) ? map[item] : item); }
                        field.SetValue(target, list);
                    }
                }
            }
        }
    }
}
