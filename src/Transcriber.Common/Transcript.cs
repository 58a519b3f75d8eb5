/*
 * Holds a saved transcript and loads it from JSON in two layouts. Load first tries the
 * segment-and-word layout through JsonHelper. If that throws, it falls back to reading the
 * token-based layout field by field and grouping tokens into words with WordBuilder. That fallback
 * also covers files where any segment carries a Tokens array. Both paths set FilePath and
 * recompute Length.
 */
using ACL.Sys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Transcriber;
public class Transcript
{
    public DateTimeOffset Start;
    public DateTimeOffset Stop;
    public double Speed;
    public string Source;     //from the file name
    public string Model;      //transcriber model
    public string Url;        //if downloaded

    [JsonIgnore] public string FilePath; //not serialized
    public TranscriptSegment[] Segments;

    [JsonIgnore] public TimeSpan Length;

    public override string ToString() => Source + (Segments != null ? $"[{Segments.Length}]" : null);

    /// <summary>
    /// Any exception from FromFile sends the file to the legacy path; if that also fails, a new
    /// exception naming the file is thrown.
    /// </summary>
    public static Transcript Load(string file)
    {
        try
        {
            return FromFile(file);
        }
        catch
        {
            try
            {
                return FromLegacyFile(file);
            }
            catch
            {
                throw new Exception("cannot load transcript " + file);
            }
        }
    }

    public static Transcript FromFile(string file)
    {
        // Rejecting token-based files here makes Load route them to FromLegacyFile.
        if (IsLegacyFormat(file))
            throw new Exception("legacy token-based transcript " + file);

        var transcript = JsonHelper.Load<Transcript>(file);
        transcript.FilePath = file;
        transcript.CalculateLength();
        return transcript;
    }

    /// <summary>
    /// A file counts as legacy only if Segments is an array and at least one segment has a Tokens
    /// array; no Segments array returns false.
    /// </summary>
    static bool IsLegacyFormat(string file)
    {
        var jObj = JObject.Parse(File.ReadAllText(file));
        if (jObj["Segments"] is not JArray segs)
            return false;

        return segs.Any(seg => seg["Tokens"] is JArray);
    }

    public static Transcript FromLegacyFile(string file)
    {
        var jObj = JObject.Parse(File.ReadAllText(file));
        var transcript = new Transcript { FilePath = file };
        // Each missing top-level field falls back to default, zero or null instead of failing.
        transcript.Start = jObj["Start"]?.ToObject<DateTimeOffset>() ?? default;
        transcript.Stop = jObj["Stop"]?.ToObject<DateTimeOffset>() ?? default;
        transcript.Speed = jObj["Speed"]?.Value<double>() ?? 0;
        transcript.Source = jObj["Source"]?.Value<string>();
        transcript.Model = jObj["Model"]?.Value<string>();
        transcript.Url = jObj["Url"]?.Value<string>();

        if (jObj["Segments"] is JArray segs)
        {
            // A segment without Tokens gets an empty Words array. A token missing both Id and
            // TimestampId gets -1 for each, so WordBuilder sees it as a timestamp and skips it.
            transcript.Segments = segs.Select(seg => new TranscriptSegment
            {
                Text = seg["Text"]?.Value<string>(),
                Start = ParseTimeSpan(seg["Start"]),
                End = ParseTimeSpan(seg["End"]),
                Probability = seg["Probability"]?.Value<double>() ?? 0,
                Words = WordBuilder.FromSubwords(
                    ((JArray)seg["Tokens"])?.Select(tok =>
                        new SubwordToken(
                            tok["Text"]?.Value<string>(),
                            TokenTimeToTimeSpan(tok["Start"]),
                            TokenTimeToTimeSpan(tok["End"]),
                            id: tok["Id"]?.Value<int>() ?? -1,
                            timestampId: tok["TimestampId"]?.Value<int>() ?? -1))
                    ?? Array.Empty<SubwordToken>())
            }).ToArray();
        }

        transcript.CalculateLength();
        return transcript;
    }

    /// <summary>
    /// Segment times must be TimeSpan strings such as "00:01:02.5"; any other JSON type yields
    /// zero.
    /// </summary>
    static TimeSpan ParseTimeSpan(JToken token) =>
        token?.Type == JTokenType.String
            ? TimeSpan.Parse(token.Value<string>())
            : default;

    /// <summary>
    /// Integer token times count units of 10 ms: 150 becomes 1500 ms, or 1.5 s. Strings parse as
    /// TimeSpan, and anything else gives zero.
    /// </summary>
    static TimeSpan TokenTimeToTimeSpan(JToken token) => token?.Type switch
    {
        JTokenType.Integer => TimeSpan.FromMilliseconds(token.Value<long>() * 10),
        JTokenType.String  => TimeSpan.Parse(token.Value<string>()),
        _                   => default,
    };

    /// <summary>
    /// Takes the End of the last segment in array order; null or empty Segments give zero.
    /// </summary>
    public void CalculateLength() => Length = Segments?.LastOrDefault()?.End ?? default;
}
