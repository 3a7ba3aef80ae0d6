// Stand-in for the Unity engine, which hosts these scripts and is not rebuilt here.
// It holds only the members the scripts call, as plain objects: nothing is drawn, and
// the example program or a test does the engine's part (AddComponent, then SendMessage
// for each frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// 所有引擎对象的基类
    /// </summary>
    /********************************************/
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// 复制一个对象，名字加上(Clone)
        /// </summary>
        /********************************************/
        public static Object Instantiate(Object original)
        {
            // A component copy here is a shallow clone that keeps the same GameObject, unlike
            // Unity, which clones the whole GameObject along with its children.
            Object copy = original.Copy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /********************************************/
        public static void Destroy(Object obj)
        {
            // Unlike Unity, which removes the object at the end of the frame, this sends OnDestroy
            // at once and only detaches a GameObject from its parent. A component passed in is
            // left in place.
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform trans in go.GetComponentsInChildren<Transform>())
                {
                    trans.gameObject.SendMessage("OnDestroy");
                }
                go.transform.parent = null;
            }
        }

        /********************************************/
        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        /********************************************/
        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    /// <summary>
    /// 场景中的物体，持有组件和一个Transform
    /// </summary>
    /********************************************/
    public class GameObject : Object
    {
        #region vars
        private List<Component> m_components = new List<Component>();
        public bool activeSelf = true;
        public Transform transform;
        #endregion

        #region functions
        /********************************************/
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
        }

        /********************************************/
        public void SetActive(bool value)
        {
            // Only sets the flag; unlike Unity, no OnEnable or OnDisable runs.
            activeSelf = value;
        }

        /// <summary>
        /// 创建组件并调用其Awake
        /// </summary>
        /********************************************/
        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            component.Invoke("Awake");
            return component;
        }

        /// <summary>
        /// 调用每个组件上该名字的方法，包括私有方法
        /// </summary>
        /********************************************/
        public void SendMessage(string methodName)
        {
            foreach (Component component in m_components.ToArray())
            {
                // Only parameterless methods are found, and a missing receiver is skipped
                // silently, whereas Unity's default SendMessage logs an error.
                component.Invoke(methodName);
            }
        }

        /********************************************/
        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// 自身和所有子孙节点上的组件
        /// </summary>
        /********************************************/
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(m_components.OfType<T>());
            foreach (Transform child in transform)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        /********************************************/
        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            m_components.Add(component);
            return component;
        }

        /********************************************/
        internal override Object Copy()
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in m_components.Where(c => !(c is Transform)))
            {
                copy.Attach((Component)component.Copy());
            }
            foreach (Transform child in transform)
            {
                ((GameObject)child.gameObject.Copy()).transform.parent = copy.transform;
            }
            return copy;
        }
        #endregion
    }

    /// <summary>
    /// 挂在GameObject上的组件
    /// </summary>
    /********************************************/
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        /********************************************/
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /********************************************/
        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>().FirstOrDefault();
        }

        /********************************************/
        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        /********************************************/
        internal void Invoke(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }
    }

    /********************************************/
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /********************************************/
    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// 父子层级和位置
    /// </summary>
    /********************************************/
    public class Transform : Component, IEnumerable
    {
        #region vars
        private Transform m_parent;
        private List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        #endregion

        #region functions
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                // Keeps localPosition, so the world position changes, unlike Unity, which keeps
                // the world position by default when reparenting.
                m_parent = value;
                if (m_parent != null)
                {
                    m_parent.m_children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            // Sums local positions only; unlike Unity, parent scale and rotation are ignored.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        /********************************************/
        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }
        #endregion
    }

    /********************************************/
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /********************************************/
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /********************************************/
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /********************************************/
    public static class Time
    {
        private static readonly DateTime m_startTime = Process.GetCurrentProcess().StartTime;

        /// <summary>
        /// 程序启动以来的真实秒数
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)(DateTime.Now - m_startTime).TotalSeconds; }
        }
    }

    /********************************************/
    public static class Resources
    {
        /// <summary>
        /// 代表该路径上的prefab：一个以路径最后一段命名的GameObject
        /// </summary>
        public static Object Load(string path)
        {
            // Always returns a new object, unlike Unity, which returns null when no asset exists
            // at the path.
            return new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        }
    }

    public enum AnimationCullingType { AlwaysAnimate }
    public enum WrapMode { Once, Loop }
    public enum PlayMode { StopAll }

    /// <summary>
    /// 只记录正在播放的动画
    /// </summary>
    /********************************************/
    public class Animation : Behaviour
    {
        private string m_playing;
        public AnimationCullingType cullingType;
        public WrapMode wrapMode;

        /********************************************/
        public void Stop()
        {
            m_playing = null;
        }

        /********************************************/
        public bool Play(string animation, PlayMode mode)
        {
            // Accepts any name and returns true, unlike Unity, which returns false for a clip the
            // component does not have.
            m_playing = animation;
            return true;
        }

        /********************************************/
        public bool IsPlaying(string animation)
        {
            return m_playing == animation;
        }
    }

    /********************************************/
    public class Camera : Behaviour
    {
        /// <summary>
        /// 相对于相机位置的坐标
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position;
        }
    }

    /********************************************/
    public class BoxCollider : Behaviour
    {
    }

    /********************************************/
    public class AssetBundle : Object
    {
        /// <summary>
        /// 文件存在时返回一个bundle，否则为null
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle() : null;
        }
    }

    /********************************************/
    public class MeshRenderer : Component
    {
        public Material[] materials = new Material[0];
    }

    /********************************************/
    public class Material : Object
    {
        public Shader shader;
    }

    /********************************************/
    public class Shader : Object
    {
        /********************************************/
        public static Shader Find(string name)
        {
            // Never returns null here, unlike Unity, which returns null for an unknown shader.
            return new Shader { name = name };
        }
    }
}
