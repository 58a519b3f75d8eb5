using Transcriber;

//prints a saved transcript: dotnet run --project examples/ShowTranscript -- FILE
var transcript = Transcript.Load(args[0]);
Console.WriteLine($"{transcript} length {transcript.Length}");
foreach (var seg in transcript.Segments)
{
    Console.WriteLine($"{seg.Start} - {seg.End}: {seg.Text}");
    // Trim drops the leading space word texts keep, as in " Hi".
    Console.WriteLine("  words: " + string.Join(" | ", seg.Words.Select(w => $"{w.Text.Trim()} {w.Start}-{w.End}")));
}
