/*
 * Contract for reporting log text, with optional colour, severity and timestamp, and for reporting
 * progress as a percentage. MessageSeverity only wraps the Severity enum.
 */
using System;
namespace APSCommonUtils.Interfaces
{
    public interface IReporter
    {
        void LogMessage(string message, ConsoleColor color, MessageSeverity.Severity messageSeverity, bool printTime);
        void LogMessage(string message);
        void LogMessageWithNewLine(string message, ConsoleColor color, MessageSeverity.Severity messageSeverity, bool printTime);
        void LogMessageWithNewLine(string message);
        void ReportProcessPercentage(int processPercentage);
    }

    public static class MessageSeverity
    {
        public enum Severity
        {
            EXCEPTION, ERROR, WARNING, INFO
        }
    }
}
