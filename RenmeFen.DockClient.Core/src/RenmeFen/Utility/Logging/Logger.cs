using System;

namespace RenmeFen.Utility.Logging
{
	/// <summary>
	/// Writes messages at or above Level to the console as "time [name] level: message".
	/// </summary>
	public class Logger
	{
		public enum Levels
		{
			Debug,
			Info,
			Warning,
			Error,
		}

		public string Name { get; }
		public Levels Level { get; set; }

		public Logger(string name, Levels level)
		{
			Name = name;
			Level = level;
		}

		public void Debug(string format, params object[] args) => Log(Levels.Debug, format, args);
		public void Info(string format, params object[] args) => Log(Levels.Info, format, args);
		public void Warning(string format, params object[] args) => Log(Levels.Warning, format, args);
		public void Error(string format, params object[] args) => Log(Levels.Error, format, args);

		private void Log(Levels level, string format, object[] args)
		{
			// Enum order sets severity. With Level at Warning, Debug and Info messages are
			// dropped.
			if (level < Level)
				return;

			// With no args the format is printed as is, so braces in a plain message are never
			// parsed.
			var message = args == null || args.Length == 0 ? format : string.Format(format, args);
			Console.WriteLine("{0:HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, Name, level, message);
		}
	}
}
