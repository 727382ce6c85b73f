/*
 * An IReporter whose every method does nothing, for use wherever a reporter is required but output
 * should be dropped.
 */
using System;
using APSCommonUtils.Interfaces;

namespace APSCommonUtils
{
    [Serializable]
    public class NullReporter : IReporter
    {
        #region IReporter Implementation

        /// <summary>
        /// Empty bodies ignore every argument, so these calls produce no output and do not throw.
        /// </summary>
        public void LogMessage(string message, System.ConsoleColor color, MessageSeverity.Severity messageSeverity, bool printTime)
        {
            
        }

        public void LogMessage(string message)
        {
            
        }

        public void LogMessageWithNewLine(string message, System.ConsoleColor color, MessageSeverity.Severity messageSeverity, bool printTime)
        {
            
        }

        public void LogMessageWithNewLine(string message)
        {
            
        }

        /// <summary>
        /// Progress is discarded as well, so callers receive no percentage updates.
        /// </summary>
        public void ReportProcessPercentage(int processPercentage)
        {
           
        }

        #endregion
    }
}
