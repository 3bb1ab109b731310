/*
 * Base for jobs that holds the file handler and tracer they share and, when a file handler is
 * given, calls DirectoryExists with true for the "traces" and "data" directories at construction.
 * Subclasses pass DataDir as the folder for their files and report failures through LogException.
 */
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Common.Interfaces;
using Shiny.Jobs;
using System;
using System.IO;

namespace Lanrovo.Mobile.Forms.Jobs
{
    public class TalvabexBaseJob
    {
        public readonly IFileHandler FileHandler;
        public readonly ITalvabexTracer TalvabexTracer;
        public const string TraceDir = "traces";
        public const string DataDir = "data";

        public TalvabexBaseJob(IFileHandler fileHandler, ITalvabexTracer talvabexTracer)
        {
            FileHandler = fileHandler; // File Handler Setup

            TalvabexTracer = talvabexTracer; // Trace Logger Setup

            // A null file handler skips this step, so subclasses check FileHandler before using
            // it.
            if (FileHandler != null)
            {
                FileHandler.DirectoryExists(TraceDir, true);
                FileHandler.DirectoryExists(DataDir, true);
            }
        }

        protected void TraceInfo(string tag, string message, string filename = null, bool addTimestamp = true)
        {
        }

        protected void LogException(Exception ex, string method)
        {
        }

        /// <summary>
        /// Adds a trailing newline when it is missing so that successive appends stay on separate
        /// lines; null content writes nothing, and any exception is swallowed.
        /// </summary>
        private void AppendToFile(string folder, string filename, string content)
        {
            try
            {
                if (content != null)
                {
                    if (!content.EndsWith(Environment.NewLine))
                    {
                        content += Environment.NewLine;
                    }

                    FileHandler?.AppendAllText(folder, filename, content);
                }
            }
            catch (Exception)
            {
                // If we fail, what more can we do?
            }
        }
    }
}
