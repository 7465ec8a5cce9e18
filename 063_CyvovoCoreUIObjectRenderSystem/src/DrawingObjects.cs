/*
 * Holds one render handler proxy together with the set of object items it draws. After
 * construction, every read and write of that set takes a private lock. Visibility is not stored
 * here; it is read from and written to the proxy's Enabled flag. ObjectsClone returns a copy, so
 * callers can iterate the objects without holding the lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Core.Model;
using log4net;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
    public class DrawingObjects
    {
        public DrawingObjects(RenderHandlerProxy renderHandler, IEnumerable<IObjectItem> initialObjects, bool visible)
        {
            if (renderHandler == null)
                throw new ArgumentNullException("renderHandler");

            if(initialObjects == null)
                throw new ArgumentNullException("initialObjects");

            RenderHandler = renderHandler;
            // The initial objects are copied into a new set, so duplicates collapse to one entry.
            m_Objects = new HashSet<IObjectItem>(initialObjects);
            Changed = false;
        }

        public void AddObject(IObjectItem item)
        {
            lock (m_Mutex)
                m_Objects.Add(item);
        }

        public void RemoveObject(IObjectItem item)
        {
            lock (m_Mutex)
                m_Objects.Remove(item);
        }

        public HashSet<IObjectItem> ObjectsClone
        {
            get
            {
                lock (m_Mutex)
                {
                    int counter = 0;
                    // If copying throws InvalidOperationException, the copy is retried. On the
                    // hundredth failure, counter reaches 100 and an empty set is returned instead
                    // of throwing.
                    do
                    {
                        try
                        {
                            return new HashSet<IObjectItem>(m_Objects);
                        }
                        catch (InvalidOperationException)
                        {
                            log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType).Warn("Concurrent modification detected. Invalidating and retrying.");
                            if(++counter == 100)
                                return new HashSet<IObjectItem>();
                        }
                    } while (true);
                }
            }
        }

        public bool ContainsObject(IObjectItem item)
        {
            lock (m_Mutex)
                return m_Objects.Contains(item);
        }

        public int ObjectsCount
        {
            get
            {
                lock (m_Mutex)
                    return m_Objects.Count;
            }
        }

        public bool Visible
        {
            get
            {
                // Visible has no field of its own, so setting it changes the Enabled flag on the
                // shared proxy.
                return RenderHandler.Enabled;
            }
            set
            {
                RenderHandler.Enabled = value;
            }
        }

        public bool Changed { get; set; }

        public RenderHandlerProxy RenderHandler
        {
            get;
            private set;
        }

        readonly object m_Mutex = new object();
        
        HashSet<IObjectItem> m_Objects;
    }
}
