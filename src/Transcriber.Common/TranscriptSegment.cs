/*
 * A timed span of text with its probability and the words it contains.
 */
namespace Transcriber;
public class TranscriptSegment
{
    public string Text { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
    public double Probability { get; set; }

    public TranscriptWord[] Words { get; set; }
}
