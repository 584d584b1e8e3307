using System;

namespace RalneVan
{
	public enum LogLevel
	{
		Debug,
		Warning,
		Error
	}

	public interface ILogger
	{
		LogLevel GetThreshold();

		void SetThreshold(LogLevel level);

		void Debug(string message);

		void Warning(string message);

		void Error(string message);
	}

	/// <summary>
	/// The SDK's log; messages go to the platform logger that the SDK registers at start, and are
	/// dropped before that.
	/// </summary>
	public static class Log
	{
		public static ILogger Logger { get; set; }

		public static void D(string message)
		{
			if (Logger != null) Logger.Debug(message);
		}

		public static void E(string message)
		{
			if (Logger != null) Logger.Error(message);
		}

		public static void E(string message, Exception e)
		{
			E(message + ": " + e);
		}
	}
}
