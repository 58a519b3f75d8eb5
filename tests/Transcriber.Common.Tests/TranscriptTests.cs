/*
 * Tests cover loading transcripts from JSON in both the current and legacy layouts, grouping
 * subword tokens into words, refusing bad input, and display strings. Each test writes its JSON to
 * a temporary file with Write, loads it through Transcript.Load, and checks the resulting fields.
 * Word grouping is tested directly through WordBuilder.FromSubwords, using tokens built by the
 * Token helper.
 */
namespace Transcriber.Tests;

public class TranscriptTests
{
    static string Write(string json)
    {
        var file = Path.GetTempFileName();
        // Swapping every single quote for a double quote lets the JSON fixtures be written with
        // single quotes inside verbatim strings.
        File.WriteAllText(file, json.Replace('\'', '"'));
        return file;
    }

    /// <summary>
    /// Legacy layout: segments hold Tokens with Id and TimestampId instead of Words, and token
    /// times may be numbers or time strings.
    /// </summary>
    const string Legacy = @"{'Source':'old','Model':'base','Speed':3,'Start':'2026-01-02T03:04:05+00:00',
        'Segments':[{'Text':' Hi there','Start':'00:00:01','End':'00:00:02','Tokens':[
            {'Text':'[_TT_]','Start':0,'End':0,'Id':7,'TimestampId':7},
            {'Text':' Hi','Start':100,'End':150,'Id':1,'TimestampId':7},
            {'Text':' the','Start':'00:00:01.5','End':'00:00:01.8','Id':2,'TimestampId':7},
            {'Text':'re','Start':180,'End':200,'Id':3,'TimestampId':7}]}]}";

    /// <summary>
    /// Times are given in whole seconds, and timestampId is always 0.
    /// </summary>
    static SubwordToken Token(string text, int start, int end, int id = 1) =>
        new(text, TimeSpan.FromSeconds(start), TimeSpan.FromSeconds(end), id, timestampId: 0);

    [Fact]
    public void LoadsCurrentFormat()
    {
        var file = Write(@"{'Start':'2026-01-02T03:04:05+00:00','Stop':'2026-01-02T03:05:05+00:00','Speed':2.5,
            'Source':'talk','Model':'base','Url':'http://example.org/a.mp3',
            'Segments':[{'Text':' Hi','Start':'00:00:01','End':'00:00:02','Probability':0.5,
                'Words':[{'Text':' Hi','Start':'00:00:01','End':'00:00:02'}]},
                {'Text':' Bye','Start':'00:00:02','End':'00:00:04'}]}");
        var t = Transcript.Load(file);
        Assert.Equal((file, "talk", "base", "http://example.org/a.mp3", 2.5), (t.FilePath, t.Source, t.Model, t.Url, t.Speed));
        Assert.Equal(new DateTimeOffset(2026, 1, 2, 3, 5, 5, TimeSpan.Zero), t.Stop);
        // Length is expected to equal the End of the last segment, 00:00:04.
        Assert.Equal(TimeSpan.FromSeconds(4), t.Length);
        Assert.Equal(" Hi", t.Segments[0].Words[0].Text);
        Assert.Equal(0.5, t.Segments[0].Probability);
    }

    [Fact]
    public void LoadsLegacyFormatAndFromFileRefusesIt()
    {
        var file = Write(Legacy);
        var t = Transcript.Load(file);
        Assert.Equal((file, "old", "base", 3.0), (t.FilePath, t.Source, t.Model, t.Speed));
        Assert.Equal(new DateTimeOffset(2026, 1, 2, 3, 4, 5, TimeSpan.Zero), t.Start);
        Assert.Equal(TimeSpan.FromSeconds(2), t.Length);
        var words = t.Segments[0].Words;
        Assert.Equal(new[] { " Hi", " there" }, words.Select(w => w.Text));
        Assert.Equal(TimeSpan.FromSeconds(1), words[0].Start); //100 centiseconds
        // The word " there" joins " the", which starts at 00:00:01.5, with "re", which ends at
        // 200, giving 2 seconds.
        Assert.Equal((TimeSpan.FromSeconds(1.5), TimeSpan.FromSeconds(2)), (words[1].Start, words[1].End));
        // FromFile is expected to reject the legacy layout that Load accepts.
        Assert.ThrowsAny<Exception>(() => Transcript.FromFile(file));
    }

    [Fact]
    public void GroupsSubwordsIntoWords()
    {
        var words = WordBuilder.FromSubwords([Token(" Hel", 0, 1), Token("lo", 1, 2), Token(" you", 3, 4)]);
        Assert.Equal(new[] { " Hello", " you" }, words.Select(w => w.Text));
    }

    [Fact]
    public void WordBuilderSkipsTimestampsBreaksOnNewlinesAndSpansParts()
    {
        var words = WordBuilder.FromSubwords([
            Token("ab", 5, 6), Token("[_TT_]", 0, 9, id: 0), Token("c", 2, 3),
            Token("\n", 6, 7), Token("d", 7, 8), Token("x", 8, 9, id: -1), Token("e", 9, 10)]);
        // The token with id 0 is dropped, and a newline becomes a word of its own. No word holds
        // "x" (id -1), and a second newline word appears where it stood.
        Assert.Equal(new[] { "abc", "\n", "d", "\n", "e" }, words.Select(w => w.Text));
        // The parts "ab" (5 to 6) and "c" (2 to 3) give a word from the earliest start, 2, to the
        // latest end, 6.
        Assert.Equal((TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(6)), (words[0].Start, words[0].End));
    }

    [Fact]
    public void RefusesWhatIsNotATranscript()
    {
        var file = Write("not json");
        // A file that is not JSON and a missing file both produce the same message, naming the
        // path given.
        Assert.Equal("cannot load transcript " + file, Assert.ThrowsAny<Exception>(() => Transcript.Load(file)).Message);
        Assert.Equal("cannot load transcript missing.json", Assert.ThrowsAny<Exception>(() => Transcript.Load("missing.json")).Message);
    }

    [Fact]
    public void DisplayStrings()
    {
        Assert.Equal("old[1]", Transcript.Load(Write(Legacy)).ToString());
        Assert.Equal("old", new Transcript { Source = "old" }.ToString());
        Assert.Equal("base [2.5x]", new TranscriberInfo { Name = "base", Speed = 2.5m }.ToString());
    }
}
