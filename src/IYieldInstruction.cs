/// <summary>
/// Contract for an operation that is waited on until IsFinished is true, with Cancel to stop it
/// early.
/// </summary>
public interface IYieldInstruction
{
    bool IsFinished { get; }
    void Cancel();
}
