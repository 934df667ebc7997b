/*
 * Sends feature-tour logging into the application's UI logger. Every entry is tagged with the
 * Tutorial system, and each method maps to the matching severity, with Warn mapped to Warning. The
 * overloads that take an exception add its message in parentheses, so "Step failed" with an
 * exception message "Timeout" is logged as "Step failed (Timeout)". Only the exception's Message
 * is kept, so its type and stack trace are not logged.
 */
using CLI;
using LoggerWpf;
using MahApps.Metro.Controls;
using System;
using System.Collections.Concurrent;
using System.Data.SqlTypes;
using System.Diagnostics;
using ThinkSharp.FeatureTouring.Logging;

namespace Electre_Terra
{
    public class LogTutorialForWpf : ILogger
    {
        public void Debug(object message)
        {            
            // The message is converted through ToString, so any object the tour library passes is
            // logged as text.
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()}", SeverityLogger.Debug);
        }

        public void Debug(object message, Exception exception)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()} ({exception.Message})", SeverityLogger.Debug);
        }

        public void Error(object message)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()}", SeverityLogger.Error);
        }

        public void Error(object message, Exception exception)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()} ({exception.Message})", SeverityLogger.Error);
        }

        public void Info(object message)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()}", SeverityLogger.Info);
        }

        public void Info(object message, Exception exception)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()} ({exception.Message})", SeverityLogger.Info);
        }

        public void Warn(object message)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()}", SeverityLogger.Warning);
        }

        public void Warn(object message, Exception exception)
        {
            LoggerUI.Instance.Add(ESystemLog.Tutorial, $"{message.ToString()} ({exception.Message})", SeverityLogger.Warning);
        }
    }
}
