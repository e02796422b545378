/*
 * Keeps one multicast delegate per message id and invokes it on broadcast. AddListener combines a
 * listener into that id's delegate, and RemoveListener takes it back out. Broadcast casts the
 * stored delegate to the exact Action type of its arguments, so a broadcast whose type arguments
 * differ from the listeners' finds nothing and does nothing.
 */
using System;
using System.Collections.Generic;

namespace Global
{
    /// <summary>
    /// Game-wide events: the SDK layer broadcasts, the game listens by message id.
    /// </summary>
    public static class Messenger
    {
        static Dictionary<GMsgID, Delegate> m_dictListeners = new Dictionary<GMsgID, Delegate>();

        /// <summary>
        /// With no listener yet, current is null and Combine returns the listener itself. Adding
        /// the same listener twice makes it run twice. Combine throws when the id already holds a
        /// delegate of another Action type.
        /// </summary>
        static void Add(GMsgID id, Delegate listener)
        {
            Delegate current;
            m_dictListeners.TryGetValue(id, out current);
            m_dictListeners[id] = Delegate.Combine(current, listener);
        }

        /// <summary>
        /// Delegate.Remove takes out the last occurrence of the listener. Removing every listener
        /// leaves null stored, which Get treats like a missing id.
        /// </summary>
        static void Remove(GMsgID id, Delegate listener)
        {
            Delegate current;
            if (m_dictListeners.TryGetValue(id, out current))
                m_dictListeners[id] = Delegate.Remove(current, listener);
        }

        /// <summary>
        /// A missing id and a delegate of another type both give null through the as cast, e.g.
        /// listeners added as Action&lt;int&gt; and a call to Broadcast&lt;long&gt;.
        /// </summary>
        static T Get<T>(GMsgID id) where T : class
        {
            Delegate listener;
            m_dictListeners.TryGetValue(id, out listener);
            return listener as T;
        }

        public static void AddListener(GMsgID id, Action listener) { Add(id, listener); }
        public static void AddListener<T>(GMsgID id, Action<T> listener) { Add(id, listener); }
        public static void AddListener<T, U>(GMsgID id, Action<T, U> listener) { Add(id, listener); }
        public static void RemoveListener(GMsgID id, Action listener) { Remove(id, listener); }
        public static void RemoveListener<T>(GMsgID id, Action<T> listener) { Remove(id, listener); }
        public static void RemoveListener<T, U>(GMsgID id, Action<T, U> listener) { Remove(id, listener); }

        public static void Broadcast(GMsgID id)
        {
            Get<Action>(id)?.Invoke();
        }

        public static void Broadcast<T>(GMsgID id, T arg)
        {
            Get<Action<T>>(id)?.Invoke(arg);
        }

        public static void Broadcast<T, U>(GMsgID id, T arg1, U arg2)
        {
            Get<Action<T, U>>(id)?.Invoke(arg1, arg2);
        }
    }
}
