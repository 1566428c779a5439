/*
 * Keeps one combined delegate per EventID. AddEventListener chains handlers with + and
 * RemoveEventListener takes them apart with -. DispatchEvent calls whatever is left for that id,
 * with its arguments packed into one object array. The table is shared through Singleton.
 */
using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// 按EventID分发的事件表
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        private Dictionary<EventID, OptionalVariableParams> m_dicEvents = new Dictionary<EventID, OptionalVariableParams>();

        public void AddEventListener(EventID id, OptionalVariableParams handler)
        {
            OptionalVariableParams old;
            m_dicEvents.TryGetValue(id, out old);
            // With no entry yet, old is null, and null + handler gives just handler.
            m_dicEvents[id] = old + handler;
        }

        public void RemoveEventListener(EventID id, OptionalVariableParams handler)
        {
            if (m_dicEvents.ContainsKey(id))
            {
                m_dicEvents[id] -= handler;
            }
        }

        public void RemoveEventListener(EventID id)
        {
            m_dicEvents.Remove(id);
        }

        public void DispatchEvent(EventID id, params object[] args)
        {
            OptionalVariableParams handler;
            // Removing the last handler leaves the key mapped to null, hence this check.
            if (m_dicEvents.TryGetValue(id, out handler) && handler != null)
            {
                handler(args);
            }
        }
    }
}
