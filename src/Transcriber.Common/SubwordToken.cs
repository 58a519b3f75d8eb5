namespace Transcriber;

/// <summary>
/// A raw Whisper token (subword or timestamp) with its time range.
/// </summary>
public readonly struct SubwordToken(string text, TimeSpan start, TimeSpan end, int id, int timestampId)
{
    public readonly string Text = text;
    public readonly TimeSpan Start = start;
    public readonly TimeSpan End = end;
    public readonly int Id = id;
    public readonly int TimestampId = timestampId;

    /// <summary>
    /// A token counts as a timestamp only when Id equals TimestampId.
    /// </summary>
    public bool IsTimestamp => Id == TimestampId;
    /// <summary>
    /// Id -1 also marks a newline, which is the value legacy loading uses when Id is absent.
    /// </summary>
    public bool IsNewlineMarker => Text == "\n" || Id == -1;
}
