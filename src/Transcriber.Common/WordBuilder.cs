/*
 * Turns a flat token stream into words in one pass, buffering the current word's parts until a
 * boundary closes it.
 */
namespace Transcriber;

/// <summary>
/// Groups Whisper subword tokens into words: a subword starting with space begins a new word.
/// </summary>
public static class WordBuilder
{
    public static TranscriptWord[] FromSubwords(IEnumerable<SubwordToken> subwords)
    {
        var words = new List<TranscriptWord>();
        var parts = new List<SubwordToken>();

        // Joins the buffered parts into one word spanning the earliest Start to the latest End.
        // For example, " hel" at 1.0–1.2 s and "lo" at 1.2–1.5 s give " hello" at 1.0–1.5 s.
        void Flush()
        {
            if (parts.Count == 0) return;
            words.Add(new TranscriptWord
            {
                Text = string.Concat(parts.Select(p => p.Text)),
                Start = parts.Min(p => p.Start),
                End = parts.Max(p => p.End)
            });
            parts.Clear();
        }

        foreach (var token in subwords)
        {
            if (token.IsTimestamp) continue;
            if (token.IsNewlineMarker || token.Text.StartsWith(' '))
                Flush();
            // A newline marker closes the current word and becomes its own word with zero times.
            if (token.IsNewlineMarker)
                words.Add(new TranscriptWord { Text = "\n" });
            else
                parts.Add(token);
        }

        // Emits the last word, which has no later boundary to close it.
        Flush();
        return words.ToArray();
    }
}
