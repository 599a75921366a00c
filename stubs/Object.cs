// Stand-in for Unity's UnityEngine.Object: a name, Destroy, DontDestroyOnLoad, and
// a destroyed object that compares equal to null.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;

        internal readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Destruction happens at once here, whereas Unity delays it until the end of the current
        /// frame; OnDestroy is never called.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                // Its components go with it, and it leaves the scene
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb)
                    {
                        UnityHost.behaviours.Remove(mb);
                    }
                }
                go.components.Clear();
                UnityHost.objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                // This removes even the transform, which Unity refuses to destroy on its own.
                comp.gameObject?.components.Remove(comp);
                if (comp is MonoBehaviour mb)
                {
                    UnityHost.behaviours.Remove(mb);
                }
            }
        }

        // Keeps the target's GameObject across SceneManager.LoadScene
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null)
            {
                go.kept = true;
            }
        }

        // A destroyed object is equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if ((object)a == null || (object)b == null)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }
    }
}
