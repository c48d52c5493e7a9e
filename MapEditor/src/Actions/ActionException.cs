/*
 * Exception type whose four constructors pass their arguments unchanged to Exception, including
 * the serialization constructor that the [Serializable] pattern needs.
 */
using System;
using System.Runtime.Serialization;

namespace MapEditor.Actions
{
   
    /// <summary>
    /// Thrown when undoing or redoing an action fails.
    /// </summary>
    [Serializable]
    internal class ActionException : Exception
    {
       

        public ActionException()
            : base()
        {
        }
        public ActionException(string message)
            : base(message)
        {
        }
        public ActionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        /// <summary>
        /// The runtime serializer calls this constructor when it restores an instance; without it
        /// the [Serializable] attribute alone would not make the type deserializable.
        /// </summary>
        public ActionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
