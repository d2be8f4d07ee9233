// A plain stand-in for the Unity engine API, written for this project: Object, GameObject,
// Component and Transform (the scene hierarchy, names, tags, active state, components, Find,
// Instantiate and Destroy).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        // Set when the object has been destroyed; it then compares equal to null.
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Takes effect at the end of the frame; null and already destroyed objects are ignored.
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            Scene.destroyQueue.Add(obj);
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The thing you want to instantiate is null.");
            if (original is GameObject go)
            {
                Transform t = go.transform;
                return Scene.Instantiate(go, t.position, t.rotation, null);
            }
            if (original is Component c)
            {
                Transform t = c.gameObject.transform;
                return Scene.Instantiate(c.gameObject, t.position, t.rotation, c);
            }
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null)
                throw new ArgumentException("The thing you want to instantiate is null.");
            if (original is GameObject go)
                return Scene.Instantiate(go, position, rotation, null);
            if (original is Component c)
                return Scene.Instantiate(c.gameObject, position, rotation, c);
            return Instantiate(original);
        }

        // The first component of that type on an active scene object.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.ActiveObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        return c;
            return null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        public override bool Equals(object other)
        {
            if (other == null)
                return this == null;
            Object o = other as Object;
            return (object)o != null && this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // A root made by EngineHost.CreatePrefab: it and everything under it is outside the scene.
        internal bool isPrefab;
        internal bool active = true;
        string objectTag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
            transform = t;
            Scene.roots.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return objectTag; }
            // Any string is stored as the tag here, while Unity throws for a tag that is not
            // defined in the project's tag list.
            set { objectTag = value; }
        }

        /// <summary>
        /// Any value is kept here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return active; } }

        // Active only if it and all its ancestors are active.
        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.go.active)
                        return false;
                return true;
            }
        }

        // In the scene: alive and not under a prefab made by EngineHost.CreatePrefab.
        internal bool inScene
        {
            get
            {
                if (destroyed)
                    return false;
                Transform t = transform;
                while (t.parent != null)
                    t = t.parent;
                return !t.go.isPrefab;
            }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                if (!Scene.building && inScene && activeInHierarchy)
                    Scene.AwakeTree(this);
            }
            else
            {
                Scene.StopInactiveCoroutines();
            }
        }

        /// <summary>
        /// This stub only compares the strings, while Unity also logs an error when the tag asked
        /// about is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return objectTag == tag; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !Scene.building && inScene && activeInHierarchy)
                Scene.Awake(mb);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        // By class name (the class or one of its base classes).
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type)
                        return c;
            return null;
        }

        // This object's and its active descendants' components of that type.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            CollectInChildren(this, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> found) where T : Component
        {
            foreach (Component c in go.components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.transform.children)
                if (child.go.activeSelf)
                    CollectInChildren(child.go, found);
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // Active objects only. A name with '/' is a path from a root: "A/B" is child B of root A.
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in Scene.roots.ToArray())
                {
                    if (!root.activeSelf || root.destroyed || root.name != parts[0])
                        continue;
                    Transform t = root.transform;
                    for (int i = 1; i < parts.Length && t != null; i++)
                        t = ActiveChild(t, parts[i]);
                    if (t != null)
                        return t.go;
                }
                return null;
            }
            foreach (GameObject go in Scene.ActiveObjects())
                if (go.name == name)
                    return go;
            return null;
        }

        static Transform ActiveChild(Transform parent, string name)
        {
            foreach (Transform child in parent.children)
                if (child.go.activeSelf && child.go.name == name)
                    return child;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Scene.ActiveObjects())
                if (go.objectTag == tag)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Scene.ActiveObjects())
                if (go.objectTag == tag)
                    found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
        }

        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

        public Animation animation { get { return go.GetComponent<Animation>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
    }

    // Local position, rotation and scale under a parent; world values are composed through the
    // parents (translate * rotate * scale at each level).
    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        internal Transform()
        {
            localPosition = Vector3.zero;
            localRotation = Quaternion.identity;
            localScale = Vector3.one;
        }

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// This is internal here but public in Unity, so code outside this assembly can change the
        /// local rotation only through rotation, localEulerAngles or Rotate.
        /// </summary>
        internal Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }

        // Setting the parent keeps the local values as they are.
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position, rotation and scale and changes the
            // local ones. This stub does the reverse, so a reparented object moves with its new
            // parent.
            set
            {
                if (value == parentTransform)
                    return;
                for (Transform t = value; t != null; t = t.parentTransform)
                    if (t == this)
                        return;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    Scene.roots.Remove(go);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else if (!go.isPrefab)
                    Scene.roots.Add(go);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        public int childCount { get { return children.Count; } }

        // Rotates about the local axes (Unity's default Space.Self).
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir.sqrMagnitude > 1e-12f)
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        // A direct child by name.
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.go.name == name)
                    return child;
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        // Leaves the parent's children (or the scene roots) when the object is destroyed.
        internal void Detach()
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Scene.roots.Remove(go);
        }

        /// <summary>
        /// This is internal here but public in Unity, so code outside this assembly cannot read the
        /// composed world scale.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null)
                p = parentTransform.InverseTransformPoint(p);
            Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(q.x, localScale.x), Divide(q.y, localScale.y), Divide(q.z, localScale.z));
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
