// Stand-in for the VTK .NET wrapper (Kitware.VTK): the object base, events and collections.
// Objects here are managed only; the pointer plumbing keeps the wrapper's shape but holds no
// native object.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
    public partial class WrappedObject : IDisposable
    {
        private IntPtr m_cppThis;

        public WrappedObject() : this(IntPtr.Zero, false, false)
        {
        }

        public WrappedObject(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
        {
            SetCppThis(rawCppThis, callDisposalMethod, strong);
        }

        public HandleRef GetCppThis()
        {
            return new HandleRef(this, m_cppThis);
        }

        public void SetCppThis(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
        {
            // Only the pointer is kept. Both flags are ignored, because no native object is ever
            // held or released here.
            m_cppThis = rawCppThis;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            m_cppThis = IntPtr.Zero;
        }
    }

    public partial class vtkObjectBase : WrappedObject
    {
        public static readonly string MRClassNameKey = "class vtkObjectBase";

        public vtkObjectBase() : base(IntPtr.Zero, false, false)
        {
        }

        public vtkObjectBase(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
        }

        public virtual int IsA(string type)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                if (t.Name == type)
                {
                    return 1;
                }
            }
            return 0;
        }

        public virtual long GetNumberOfGenerationsFromBase(string type)
        {
            long n = 0;
            for (Type t = GetType(); t != null; t = t.BaseType, n++)
            {
                if (t.Name == type)
                {
                    return n;
                }
            }
            return -1;
        }

        public static long GetNumberOfGenerationsFromBaseType(string type)
        {
            return type == "vtkObjectBase" ? 0 : -1;
        }

        public static int IsTypeOf(string type)
        {
            return type == "vtkObjectBase" ? 1 : 0;
        }

        /// <summary>
        /// This is empty, so no reference count changes, unlike VTK, where Register adds a
        /// reference that keeps the object alive.
        /// </summary>
        public virtual void Register(vtkObjectBase o)
        {
        }
    }

    public partial class vtkObjectEventArgs : EventArgs
    {
    }

    public partial class vtkObject : vtkObjectBase
    {
        public delegate void vtkObjectEventHandler(vtkObject sender, vtkObjectEventArgs e);

        private static bool s_globalWarningDisplay = true;
        private static ulong s_time;
        private ulong m_mtime;

        public vtkObject()
        {
            Modified();
        }

        public vtkObject(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
            Modified();
        }

        public static vtkObject New()
        {
            return new vtkObject();
        }

        public virtual void Modified()
        {
            m_mtime = ++s_time;
        }

        public virtual ulong GetMTime()
        {
            return m_mtime;
        }

        public static void GlobalWarningDisplayOn()
        {
            s_globalWarningDisplay = true;
        }

        public static void GlobalWarningDisplayOff()
        {
            // The flag is stored but nothing here reads it, so turning warnings off changes no
            // output.
            s_globalWarningDisplay = false;
        }

        public event vtkObjectEventHandler KeyPressEvt;
        public event vtkObjectEventHandler MouseMoveEvt;
        public event vtkObjectEventHandler LeftButtonPressEvt;

        // Event ids as VTK numbers them.
        internal const uint LeftButtonPressEvent = 12, LeftButtonReleaseEvent = 13, MouseMoveEvent = 26, KeyPressEvent = 21;

        internal bool HasObserver(uint eventId)
        {
            return Handler(eventId) != null;
        }

        internal void InvokeEvent(uint eventId)
        {
            Handler(eventId)?.Invoke(this, new vtkObjectEventArgs());
        }

        private vtkObjectEventHandler Handler(uint eventId)
        {
            switch (eventId)
            {
                case KeyPressEvent: return KeyPressEvt;
                case MouseMoveEvent: return MouseMoveEvt;
                case LeftButtonPressEvent: return LeftButtonPressEvt;
                default: return null;
            }
        }
    }

    public partial class vtkCollection : vtkObject
    {
        internal readonly List<vtkObject> m_items = new List<vtkObject>();

        public static new vtkCollection New()
        {
            return new vtkCollection();
        }

        public void AddItem(vtkObject o)
        {
            m_items.Add(o);
        }

        public int GetNumberOfItems()
        {
            return m_items.Count;
        }

        public vtkObject GetItemAsObject(int i)
        {
            return i >= 0 && i < m_items.Count ? m_items[i] : null;
        }

        public int IsItemPresent(vtkObject o)
        {
            return m_items.IndexOf(o) + 1;
        }
    }

    public partial class vtkInformationKey : vtkObjectBase
    {
        public vtkInformationKey(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public partial class vtkInformationIntegerKey : vtkInformationKey
    {
        public vtkInformationIntegerKey(string name) : base(name)
        {
        }
    }

    /// <summary>Takes the settings its callers give; nothing here reads them back.</summary>
    public partial class vtkInformation : vtkObject
    {
        public void Set(vtkInformationIntegerKey key, int value)
        {
        }
    }
}
