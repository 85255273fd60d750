// Stand-in for the maker's shared library (TELTATRO.Common.Logging): only the members that the
// Tenancy libraries call, and one logger for callers to register.
namespace TELTATRO.Common.Logging;

public interface IErrorLogger
{
    void AddToErrorLog(Exception exception, string context, string message, LogMetaData metaData);
    void AddToErrorLog(Exception exception, string message, LogMetaData metaData);
    void AddToErrorLog(string message, LogMetaData metaData);
    void AddWarningToErrorLog(string message, LogMetaData metaData);
    void AddToSystemLog(string message, LogMetaData metaData);
}

/// <summary>
/// What a log entry is about, written after its message.
/// </summary>
public sealed class LogMetaData
{
    private readonly string _description;

    private LogMetaData(string description)
    {
        _description = description;
    }

    public static LogMetaData None { get; } = new LogMetaData("");

    public static LogMetaData Create(string tenantCode = null, string[] parameters = null)
    {
        return new LogMetaData($" [tenant: {tenantCode}; parameters: {string.Join(", ", parameters ?? [])}]");
    }

    public override string ToString() => _description;
}

/// <summary>
/// Writes each entry as one line to standard error.
/// </summary>
public class ConsoleErrorLogger : IErrorLogger
{
    public void AddToErrorLog(Exception exception, string context, string message, LogMetaData metaData)
        => Write("ERROR", $"{context} {message} {exception.Message}", metaData);

    public void AddToErrorLog(Exception exception, string message, LogMetaData metaData)
        => Write("ERROR", $"{message} {exception.Message}", metaData);

    public void AddToErrorLog(string message, LogMetaData metaData) => Write("ERROR", message, metaData);

    public void AddWarningToErrorLog(string message, LogMetaData metaData) => Write("WARNING", message, metaData);

    public void AddToSystemLog(string message, LogMetaData metaData) => Write("SYSTEM", message, metaData);

    private static void Write(string level, string message, LogMetaData metaData)
    {
        Console.Error.WriteLine($"{level}: {message.ReplaceLineEndings(" ")}{metaData}");
    }
}
