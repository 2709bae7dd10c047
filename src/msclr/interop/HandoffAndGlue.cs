/*
 * Ties native memory to managed objects so it can be released through IDisposable. MarshaledString
 * copies a managed string into unmanaged memory, writes that address through the caller's pointer,
 * and frees the block on Dispose or finalization. NativePointerHandle likewise passes its raw
 * pointer to Module1.ala on either path. marshal_context holds nodes in a linked list and, when
 * disposed, calls Dispose on every entry that implements IDisposable. Helper only stores an
 * ICallback pointer, and ICallback is an 8-byte native value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    //
    // Support classes for marshal_context classes (such as marshal_as)
    // These hold state and issue automatic cleanups in the relevant class
    // destructor and finalizer
    //
    /// <summary>
    /// A base class for all simple element internal classes. This hold the minimum information
    /// that is needed for some marshal_context operations.
    /// </summary>
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        /// <summary>
        /// Static, so it is shared by every node; this code sets it to true and never changes it.
        /// </summary>
        public static bool _Needs_Context = true;
    }

    internal class NativePointerHandle : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        ~NativePointerHandle()
        {
            Dispose(false);
        }

        private unsafe void ReleasePointer()
        {
            Module1.ala(_ptr);
            // Clearing the field means a later release passes null instead of the old address.
            _ptr = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            ReleasePointer();
        }

        public void Dispose()
        {
            Dispose(true);
            // The pointer is already released, so the finalizer is suppressed to avoid a second
            // release.
            GC.SuppressFinalize(this);
        }
    }

    internal class MarshaledString : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe MarshaledString(char** _to_object, string _from_object)
        {
            // The string is copied as UTF-16 with a trailing null, and the caller's pointer is
            // valid only until this object is disposed or finalized.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        ~MarshaledString()
        {
            Dispose(false);
        }

        private void FreeString()
        {
            // The zero check and reset make a repeated Dispose a no-op instead of a second free.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Unmanaged memory must be freed on both paths, so the disposing flag is ignored.
            FreeString();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context()
        {
        }

        private void CleanUp()
        {
            foreach (object node in _clean_up_list)
            {
                IDisposable disposable = node as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Nodes are managed objects, so they are cleaned up only on explicit Dispose and are
            // left to their own finalizers otherwise.
            if (disposing)
            {
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class MarshalScope
        {
            public MarshalScope()
            {
            }
        }
    }
}

internal class Helper
{
    private unsafe ICallback* m_That;

    public unsafe Helper(ICallback* p_That)
    {
        m_That = p_That;
    }
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICallback
{
    private long value;
}
