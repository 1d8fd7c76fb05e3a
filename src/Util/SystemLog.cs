using System;
using System.IO;

namespace Util
{
	/// <summary>
	/// Creates the loggers of the system.
	/// </summary>
	public class SystemLog
	{
		/// <summary>
		/// Returns a logger that appends time-stamped lines to the file "prefix.log" in the
		/// application's base directory.
		/// </summary>
		/// <param name="prefix">The name of the log file, without its extension</param>
		/// <returns>An ILogger writing to that file</returns>
		public static ILogger File(string prefix)
		{
			return new FileLogger(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, prefix + ".log"));
		}

		/// <summary>
		/// A logger that appends its lines to one file.
		/// </summary>
		private class FileLogger : ILogger
		{
			private string mPath;

			public FileLogger(string path)
			{
				mPath = path;
			}

			public void WriteLine(object sender, string format, params object[] args)
			{
				string text = (args == null || args.Length == 0) ? format : String.Format(format, args);
				string source = (sender == null) ? "" : sender.GetType().Name;
				lock(this)
				{
					System.IO.File.AppendAllText(mPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + source + "] " + text + Environment.NewLine);
				}
			}
		}
	}
}
