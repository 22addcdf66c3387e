using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace FDM.Client
{
    /// <summary>
    /// List of Fiscal Errors related to the <see cref="IClient.DrawerBoxOut" /> and <see cref="IClient.DrawerBoxIn" /> command.
    /// </summary>
    [ComVisible(false)]
    public sealed class DrawerInOutException : Exception
    {
        #region Internal Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="DrawerInOutException"/> class with a default message and the given inner exception.
        /// </summary>
        internal DrawerInOutException(Exception exception)
            : base("Unable to register the drawer IN/OUT event.", exception)
        {
        }
        #endregion
        #region Internal Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="DrawerInOutException"/> class.
        /// </summary>
        internal DrawerInOutException()
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="DrawerInOutException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        internal DrawerInOutException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="DrawerInOutException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The inner exception.</param>
        internal DrawerInOutException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>Initializes a new instance of <see cref="DrawerInOutException" /> class.</summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        internal DrawerInOutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

    }
}
