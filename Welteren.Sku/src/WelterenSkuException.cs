/*
 * Defines the exception the generator throws when a check fails, tagging each instance with an
 * ErrorTypes value.
 */
using System;

namespace Welteren.Sku
{

    /// <summary>
    /// Carried on WelterenSkuException so callers can tell which check failed without parsing a
    /// message.
    /// </summary>
    public enum ErrorTypes
    {
        InvalidIsbn,
        InvalidSupplemental,
        InvalidGmMagicNonStyle,
        InvalidDivision,
        InvalidSku,
        InvalidEnumType
    }

    [Serializable]
    public class WelterenSkuException : Exception
    {
        /// <summary>
        /// Set only through the constructors; a caller can branch on it instead of reading Message.
        /// </summary>
        public ErrorTypes Error { get; private set; }

        /// <summary>
        /// The generator uses only this form, so its exceptions carry the default message.
        /// </summary>
        public WelterenSkuException(ErrorTypes error) { Error = error; }
        public WelterenSkuException(ErrorTypes error, string message) : base(message) { Error = error; }
        public WelterenSkuException(ErrorTypes error, string message, Exception inner) : base(message, inner) { Error = error; }
        /// <summary>
        /// Error is not assigned here, so it reads as InvalidIsbn, the enum's zero value.
        /// </summary>
        protected WelterenSkuException(
    System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
