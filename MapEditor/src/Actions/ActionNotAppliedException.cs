/*
 * Exception that AddLayerAction.Revert throws when no matching Apply was recorded; the
 * parameterless constructor supplies a fixed message and the other constructors pass through to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace MapEditor.Actions
{
   /// <summary>
    /// Thrown when reverting an action that has not been applied.
    /// </summary>
    [Serializable]
    internal class ActionNotAppliedException : Exception
    {
       

        /// <summary>
        /// AddLayerAction uses this overload, so reverts it refuses always carry this text.
        /// </summary>
        public ActionNotAppliedException()
            : base("Action not applied.")
        {
        }
        public ActionNotAppliedException(string message)
            : base(message)
        {
        }
        public ActionNotAppliedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public ActionNotAppliedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
