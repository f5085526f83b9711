using System;
using System.Collections;
using System.Security.Permissions;
using System.Text;
using NLog;

namespace PDFTOCCore.Log
{
    /// <summary>
    /// The easy way how to log messages (NLog support)
    /// </summary>
    public class Logging
    {
        static readonly object _locker = new object();
        static volatile Logging _current = null;
        private readonly ILogger _logger;

        private Logging()
        {
            _logger = SetUp();
        }

        /// <summary>
        /// Gets the current instance of Logging
        /// </summary>
        public static Logging Current
        {
            get
            {
                // Fast path without locking once the logger exists; the volatile field makes the
                // published instance visible to all threads.
                if (_current == null)
                {
                    lock (_locker) // threadsafe DCL
                    { 
                        if (_current == null)
                        {
                            _current = new Logging();
                        }
                    }
                }
                return _current;
            }
        }

        /// <summary>
        /// Info level messages
        /// </summary>
        public void Info(string message)
        {
            if(_logger.IsInfoEnabled)
                _logger.Info(message);
        }

        /// <summary>
        /// Debug level messages
        /// </summary>
        public void Debug(string message)
        {
            if(_logger.IsDebugEnabled)
                _logger.Debug(message);
        }

        /// <summary>
        /// Warn level messages
        /// </summary>
        public void Warn(string message)
        {
            if(_logger.IsWarnEnabled)
                _logger.Warn(message);
        }

        /// <summary>
        /// Error level messages
        /// </summary>
        public void Error(string message, Exception ex)
        {
            if(_logger.IsErrorEnabled)
                _logger.Error(ex, ExtractMessage(message, ex));
        }

        /// <summary>
        /// The most critical log messages
        /// </summary>
        public void Fatal(string message, Exception ex)
        {
            if(_logger.IsFatalEnabled)
                _logger.Fatal(ex, ExtractMessage(message, ex));
        }

        /// <summary>
        /// Returns the message followed by the Data values of the exception and each inner
        /// exception, outermost first; keys are not written.
        /// </summary>
        private static string ExtractMessage(string message, Exception ex)
        {
            var e = ex; 
            var sb = new StringBuilder();
            sb.AppendLine(message);

            do
            {
                if (e.Data != null && e.Data.Keys.Count > 0)
                {
                    sb.AppendLine("Additional error data:");
                    foreach (DictionaryEntry kv in e.Data)
                    {
                        sb.AppendLine($"{kv.Value}");
                    }
                }
                e = e.InnerException; //we need to extract all information if nested exception
            } while (e != null);

            return sb.ToString();
        }

        private static ILogger SetUp()
        {
            return LogManager.GetCurrentClassLogger();
        }

    }
}
