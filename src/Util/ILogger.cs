using System;

namespace Util
{
	/// <summary>
	/// The common logger interface: one line of text for each call.
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Writes one line. With no arguments the format is written as it is, braces and all;
		/// otherwise it is formatted with the arguments as String.Format does.
		/// </summary>
		/// <param name="sender">The object that writes the line</param>
		/// <param name="format">The text, or a composite format string</param>
		/// <param name="args">The arguments of the format</param>
		void WriteLine(object sender, string format, params object[] args);
	}
}
