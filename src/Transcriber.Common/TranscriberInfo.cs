/*
 * Transcriber name and speed; ToString gives e.g. "Name [2.5x]".
 */
namespace Transcriber;

public record TranscriberInfo
{
    public string Name;
    public decimal Speed; //x realtime
    public override string ToString() => Name + $" [{Speed}x]";
}
