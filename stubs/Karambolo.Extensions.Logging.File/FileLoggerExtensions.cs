// Stand-in for Karambolo.Extensions.Logging.File, which no registry here serves: only the members that the
// service calls. NReco.Logging.File does the writing.
using System;
using System.IO;
using System.Text;
using Microsoft.Extensions.Logging;

namespace Karambolo.Extensions.Logging.File
{
    public enum LogFileAccessMode
    {
        KeepOpenAndAutoFlush,
    }

    public class LogFileOptions
    {
        public string Path { get; set; } = "";
    }

    public class FileLoggerOptions
    {
        public LogFileOptions[] Files { get; set; } = Array.Empty<LogFileOptions>();

        public long MaxFileSize { get; set; }

        public string RootPath { get; set; } = "";

        // NReco keeps each file open, flushes what it writes and writes UTF-8: these two are taken as they are.
        public LogFileAccessMode FileAccessMode { get; set; }

        public Encoding FileEncoding { get; set; } = Encoding.UTF8;
    }

    public static class FileLoggerExtensions
    {
        /// <summary>
        /// Logs to each of <see cref="FileLoggerOptions.Files"/> under <see cref="FileLoggerOptions.RootPath"/>,
        /// each file kept under <see cref="FileLoggerOptions.MaxFileSize"/> bytes.
        /// </summary>
        public static ILoggingBuilder AddFile(this ILoggingBuilder builder, Action<FileLoggerOptions> configure)
        {
            var options = new FileLoggerOptions();
            configure(options);
            foreach (var file in options.Files)
            {
                NReco.Logging.File.FileLoggerExtensions.AddFile(builder, Path.Combine(options.RootPath, file.Path),
                    x => x.FileSizeLimitBytes = options.MaxFileSize);
            }
            return builder;
        }
    }
}
