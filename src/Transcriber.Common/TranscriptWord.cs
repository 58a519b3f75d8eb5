/*
 * One word of a segment with its start and end.
 */
namespace Transcriber;
public class TranscriptWord
{
    public string Text { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
}
