/*
 * Exception type for invalid audio input, with the usual constructor set plus a serialization
 * constructor.
 */
namespace Transcriber;

[Serializable]
public class InvalidAudioException : Exception
{
    public InvalidAudioException() { }
    public InvalidAudioException(string message) : base(message) { }
    public InvalidAudioException(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// Rebuilds the exception from SerializationInfo during deserialization.
    /// </summary>
    protected InvalidAudioException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}
