/*
 * Holds the task serializer that a settings helper class reads and writes through, checked once in
 * the constructor.
 */
#region Includes

using System;

#endregion Includes

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Base for classes that are designed as extensions (internal/private) to tasks
    /// </summary>
    public abstract class PropertiesBase
    {
        #region Protected Properties

        /// <summary>
        /// The private setter fixes the serializer after construction, so a helper stays bound to
        /// one serializer.
        /// </summary>
        protected TaskSerializerBase Serializer { get; private set; }
        #endregion Protected Properties

        #region Protected Constructors

        protected PropertiesBase(TaskSerializerBase serializer)
        {
            // A null serializer throws ArgumentNullException, so Serializer is never null once an
            // instance exists.
            if (serializer == null)
            {
                throw new ArgumentNullException("serializer");
            }

            Serializer = serializer;
        }

        #endregion Protected Constructors
    }
}
