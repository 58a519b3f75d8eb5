/*
 * One streamed result: status code, error or info text, segment, and retry flag.
 */
namespace Transcriber;
public class TranscriptChunk
{
    public Codes Code;
    public enum Codes
    {
        Ok,
        Error,
        Busy
    }
    public string Error;
    public string Info;

    public TranscriptSegment Segment;
    public bool Retry;
}
