/*
 * Contracts for a transcription service: info lookup, streamed transcription of a URL, and ping.
 */
namespace Transcriber;
public interface ITranscriber
{
    Task<TranscriberInfo> GetInfoAsync();
    IAsyncEnumerable<TranscriptChunk> TranscribeAsync(string url, CancellationToken token);
}
public interface ITranscriberMaster
{
    Task<string> PingAsync();
}
