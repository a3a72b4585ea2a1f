// Stand-in for UnityEngine.Object: names, ids, Instantiate, Destroy, and Unity's null for destroyed objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gives each object a rising id, treats a destroyed object as equal to null as Unity does, and
    /// routes copies to Cloner and destruction to the engine's queue.
    /// </summary>
    public class Object
    {
        static int _nextId = 1;
        readonly int _id = _nextId++;
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public int GetInstanceID() => _id;

        public override string ToString() => name;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Cloner.Clone(original, parent, position, rotation);

        /// <summary>Destroys at the end of the frame, or t seconds of game time from now.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
                return;
            Engine.QueueDestroy(obj, t);
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }
}
