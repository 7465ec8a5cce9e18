using System;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.UI.OSG
{

    /// <summary>
    /// An IObjectBase wrapper for the OSG native Node class
    /// </summary>
    public sealed unsafe class OsgNodeRefPtr : Cyvovo.Core.Model.IObjectBase, IDisposable
    {
        /// <summary>
        /// Owns one native reference count on this node while the field is not null; every path
        /// that replaces it must release the old count.
        /// </summary>
        private osg.Node* _referenced;

        /// <summary>
        /// Initializes a new instance of the <see cref="OsgNodeRefPtr"/> class.
        /// </summary>
        /// <param name="rhs">The RHS.</param>
        public OsgNodeRefPtr(OsgNodeRefPtr rhs)
        {
            // A copy shares the native node and takes its own count, so each wrapper must be
            // disposed on its own.
            _referenced = rhs._referenced;

            osg.Node* p = _referenced;
            if (null != p) {
                global::Module1.IncrementReference((osg.Referenced*)p);
            }

            GC.KeepAlive(this);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="OsgNodeRefPtr"/> class.
        /// </summary>
        public OsgNodeRefPtr()
        {
            _referenced = null;
        }

        /// <summary>
        /// Assignment operator that will increment the referenced object
        /// </summary>
        /// <param name="ptr">The PTR.</param>
        /// <returns>this instance referencing</returns>
        [System.Runtime.CompilerServices.SpecialName]
        public OsgNodeRefPtr op_Assign(osg.Node* ptr)
        {
            // early out
            if (_referenced == ptr)
                return this;

            // The new pointer gets its count before the old one is released, so assigning a node
            // that only this wrapper keeps alive does not free it halfway.
            osg.Node* releaseRef = _referenced;
            _referenced = ptr;

            if (null != ptr) {
                global::Module1.IncrementReference((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);

            if (null != releaseRef) {
                global::Module1.DecrementReference((osg.Referenced*)releaseRef);
            }
            GC.KeepAlive(this);

            return this;
        }

        /// <summary>
        /// The finalizer drops the count as well, so a wrapper that is never disposed still
        /// releases the node, though on the finalizer thread.
        /// </summary>
        ~OsgNodeRefPtr()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets the native pointer value.
        /// </summary>
        public IntPtr IntPtr { get; }

        /// <summary>
        /// Provides access to the raw TPtr
        /// </summary>
        /// <returns>A raw pointer to the native class.</returns>
        [System.Runtime.CompilerServices.SpecialName]
        public osg.Node* op_MemberSelection()
        {
            // No count is taken; the caller may use the pointer only while this wrapper keeps its
            // reference.
            return _referenced;
        }

        /// <summary>
        /// Gets this instance.
        /// </summary>
        /// <returns>A raw pointer to the native class.</returns>
        public osg.Node* GetNodePointer()
        {
            return _referenced;
        }

        /// <summary>
        /// Returns a hash code for this instance, based on the referenced pointer.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the address, in line with Equals, so two wrappers of the same node fall into
            // the same bucket.
            return ((long)_referenced).GetHashCode();
        }

        /// <summary>
        /// Compare two OsgRefPtr<Node> references to determine which is larger.
        /// </summary>
        /// <param name="irhs">the instance the compare to.</param>
        /// <returns>-1 IsLess, 0 IsEqual, 1 IsGreater</returns>
        /// <exception cref="System.ArgumentException"></exception>
        public int CompareTo(Cyvovo.Core.Model.IObjectBase irhs)
        {
            // Validate type
            if (irhs.GetType() != typeof(OsgNodeRefPtr))
                throw new System.ArgumentException("object is not a OsgRefPtr<" + typeof(OsgNodeRefPtr) + ">");

            // Orders by native address only; the order has no meaning beyond being stable while
            // the nodes exist.
            return ((long)_referenced).CompareTo((long)(irhs as OsgNodeRefPtr)._referenced);
        }

        /// <summary>
        /// Compare the equality between two boost::intrusive_ptr<Node>.
        /// </summary>
        /// <param name="irhs">the instance to compare to.</param>
        /// <returns></returns>
        public bool Equals(Cyvovo.Core.Model.IObjectBase irhs)
        {
            // Validate type
            if (irhs.GetType() != typeof(OsgNodeRefPtr))
                return false;

            return ((long)_referenced).Equals((long)(irhs as OsgNodeRefPtr)._referenced);
        }

        /// <summary>
        /// Dispose of the referenced object
        /// </summary>
        /// <returns><see cref="void"/></returns>
        private void Free()
        {
            // If C++ code is expecting a pointer to the referenced object, it needs
            // to do Ref()/Unref() itself, as obtaining that pointer with
            // GetNodePointer() will not increment the reference count.

            if (null != _referenced) {

                global::Module1.DecrementReference((osg.Referenced*)_referenced);
            }
            GC.KeepAlive(this);

            // Set to null after the release, so a second Dispose, or Dispose followed by the
            // finalizer, does not release twice.
            _referenced = null;
        }

        /// <summary>
        /// Increment the referenced object, i.e. boost::intrusive_ptr_add_ref()
        /// </summary>
        /// <param name="ptr">The PTR.</param>
        protected void AddReference(osg.Node* ptr)
        {
            if (null != ptr) {
                global::Module1.IncrementReference((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Dec the referenced object, i.e. boost::intrusive_ptr_release()
        /// </summary>
        /// <param name="ptr">The PTR.</param>
        protected void Unref(osg.Node* ptr)
        {
            if (null != ptr) {
                global::Module1.DecrementReference((osg.Referenced*)ptr);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Dispose the referenced object
        /// </summary>
        /// <param name="A_0">if set to <c>true</c> disposing.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected void Dispose(bool A_0)
        {
            if (A_0) {

                // Both branches only release the native count; there are no managed members to
                // free.
                Free();
            } else {
                Free();
            }
        }

        /// <summary>
        /// Dispose of the referenced object without knowing the native underlying type.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer is not needed, since Free has already
            // cleared the pointer.
            GC.SuppressFinalize(this);
        }

    }
}
