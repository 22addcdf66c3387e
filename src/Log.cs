/*
 * Writes timestamped log lines through Trace.WriteLine, filtered by the flag set held in Level.
 * Each public method tests its own bit in Level, then builds one line from the time, a
 * five-character level tag, the calling type and method found on the stack, and the message or
 * exception, and passes it to WriteText. Changing Level writes a notice of the new value itself,
 * whatever flags it holds. The overloads under each tag differ only in whether they take an
 * exception, a message, or a format string with arguments.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Permissions;
using System.Text;

internal static class Log {
	#region Fields

	/// <summary>
	/// Starts at DEFAULT until the Level setter changes it.
	/// </summary>
	private static LogLevels level = LogLevels.DEFAULT;

	#endregion Fields

	#region Properties

	/// <summary>
	/// Get or set log level.
	/// </summary>
	public static LogLevels Level {
		get { return level; }
		set {
			// Setting the current value again writes nothing.
			if(level == value)
				return;

			level = value;

			StringBuilder msg = new StringBuilder();
			msg.Append("Log level changed to: ");
			// Values equal to NONE, DEFAULT or ALL print that name. Any other value lists its set
			// flags in the order DEBUG, INFO, WARN, ERROR, FATAL, joined by " + ". For example,
			// DEBUG | ERROR, if it is none of the named values, prints "DEBUG + ERROR". A value
			// with none of these bits leaves nothing after the colon.
			switch(level) {
				case LogLevels.NONE:
					msg.Append("NONE"); break;
				case LogLevels.DEFAULT:
					msg.Append("DEFAULT"); break;
				case LogLevels.ALL:
					msg.Append("ALL"); break;
				default:
					string sep = "";
					if((level & LogLevels.DEBUG) == LogLevels.DEBUG) { msg.Append(sep); msg.Append("DEBUG"); sep = " + "; }
					if((level & LogLevels.INFO) == LogLevels.INFO) { msg.Append(sep); msg.Append("INFO"); sep = " + "; }
					if((level & LogLevels.WARN) == LogLevels.WARN) { msg.Append(sep); msg.Append("WARN"); sep = " + "; }
					if((level & LogLevels.ERROR) == LogLevels.ERROR) { msg.Append(sep); msg.Append("ERROR"); sep = " + "; }
					if((level & LogLevels.FATAL) == LogLevels.FATAL) { msg.Append(sep); msg.Append("FATAL"); sep = " + "; }
					break;
			}

			// Goes straight to WriteText, so the notice appears even when the new level has INFO
			// cleared; the source shown is whoever set Level.
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "INFO ", GetCallingMethod(), msg.ToString()));
		}
	}

	internal static int DaysToKeep { get; set; }

	internal static string CurrentLogFile { get; set; }

	#endregion Properties

	#region Methods

	/// <summary>
	/// Correct only when called directly from a public log method or the Level setter; one more
	/// helper in between shifts the frame and names the wrong caller.
	/// </summary>
	private static string GetCallingMethod() {
		StackTrace st = new StackTrace();
		// Skip 2 frames: st.GetFrame(0) is in this method; st.GetFrame(1) is in Debug/Info/Warn/Exception or the Level setter; and st.GetFrame(2) is the calling method.
		StackFrame sf = st.GetFrame(2);
		MethodBase mb = sf.GetMethod();
		// Constructors report only the type name, because their method name is .ctor.
		if(mb.IsConstructor)
			return mb.ReflectedType.Name;
		else
			return mb.ReflectedType.Name + "." + mb.Name;
	}

	/// <summary>
	/// Every line leaves through here; Trace.WriteLine hands it to the trace listeners configured
	/// for the process, so where it ends up is decided outside this class.
	/// </summary>
	private static void WriteText(string Text) {
		Trace.WriteLine(Text);
	}

	/// <summary>
	/// In these formats "/" is the culture's date separator and {0} is printed twice, first as date
	/// and then as time. STACKTRACE puts the exception message on the line and its stack trace on
	/// the next, tab-indented line.
	/// </summary>
	private const string FORMATSTRING_STACKTRACE = "{0:yyyy/MM/dd} {0:HH:mm:ss} {1} [{2}] {3}\r\n\t{4}\r\n";
	private const string FORMATSTRING_MSG = "{0:yyyy/MM/dd} {0:HH:mm:ss} {1} [{2}] {3}";
	/// <summary>
	/// The caller's message comes first, then the exception message in parentheses, then the
	/// indented stack trace.
	/// </summary>
	private const string FORMATSTRING_MSG_STACKTRACE = "{0:yyyy/MM/dd} {0:HH:mm:ss} {1} [{2}] {3} ({4})\r\n\t{5}\r\n";

	/// <summary>
	/// The exception-only overloads use ex.Message as the text and write nothing when ex is null.
	/// </summary>
	public static void Debug(Exception ex) {
		if((Level & LogLevels.DEBUG) == LogLevels.DEBUG && ex != null)
			WriteText(string.Format(FORMATSTRING_STACKTRACE, DateTime.Now, "DEBUG", GetCallingMethod(), ex.Message, ex.StackTrace));
	}

	/// <summary>
	/// A null ex falls back to the plain message format instead of reading ex.Message.
	/// </summary>
	public static void Debug(Exception ex, string message) {
		if((Level & LogLevels.DEBUG) == LogLevels.DEBUG) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "DEBUG", GetCallingMethod(), message));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "DEBUG", GetCallingMethod(), message, ex.Message, ex.StackTrace));
		}
	}

	/// <summary>
	/// The message is formatted only when DEBUG is on. Placeholders beyond the given args make
	/// string.Format throw FormatException out of the log call.
	/// </summary>
	public static void Debug(Exception ex, string message, params object[] args) {
		if((Level & LogLevels.DEBUG) == LogLevels.DEBUG) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "DEBUG", GetCallingMethod(), string.Format(message, args)));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "DEBUG", GetCallingMethod(), string.Format(message, args), ex.Message, ex.StackTrace));
		}
	}

	public static void Debug(string message) {
		if((Level & LogLevels.DEBUG) == LogLevels.DEBUG)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "DEBUG", GetCallingMethod(), message));
	}

	/// <summary>
	/// A null message makes string.Format throw when DEBUG is on, while the non-args overload just
	/// writes an empty message.
	/// </summary>
	public static void Debug(string message, params object[] args) {
		if((Level & LogLevels.DEBUG) == LogLevels.DEBUG)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "DEBUG", GetCallingMethod(), string.Format(message, args)));
	}



	/// <summary>
	/// Same shape as the Debug overloads; the tag "INFO " is padded to five characters so columns
	/// line up with DEBUG and ERROR.
	/// </summary>
	public static void Info(Exception ex) {
		if((Level & LogLevels.INFO) == LogLevels.INFO && ex != null)
			WriteText(string.Format(FORMATSTRING_STACKTRACE, DateTime.Now, "INFO ", GetCallingMethod(), ex.Message, ex.StackTrace));
	}

	public static void Info(Exception ex, string message) {
		if((Level & LogLevels.INFO) == LogLevels.INFO) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "INFO ", GetCallingMethod(), message));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "INFO ", GetCallingMethod(), message, ex.Message, ex.StackTrace));
		}
	}

	public static void Info(Exception ex, string message, params object[] args) {
		if((Level & LogLevels.INFO) == LogLevels.INFO) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "INFO ", GetCallingMethod(), string.Format(message, args)));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "INFO ", GetCallingMethod(), string.Format(message, args), ex.Message, ex.StackTrace));
		}
	}

	public static void Info(string message) {
		if((Level & LogLevels.INFO) == LogLevels.INFO)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "INFO ", GetCallingMethod(), message));
	}

	/// <summary>
	/// As with every args overload, braces meant literally in the message must be doubled, or
	/// formatting fails.
	/// </summary>
	public static void Info(string message, params object[] args) {
		if((Level & LogLevels.INFO) == LogLevels.INFO)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "INFO ", GetCallingMethod(), string.Format(message, args)));
	}



	/// <summary>
	/// "WARN " carries the same trailing space for alignment.
	/// </summary>
	public static void Warn(Exception ex) {
		if((Level & LogLevels.WARN) == LogLevels.WARN && ex != null)
			WriteText(string.Format(FORMATSTRING_STACKTRACE, DateTime.Now, "WARN ", GetCallingMethod(), ex.Message, ex.StackTrace));
	}

	public static void Warn(Exception ex, string message) {
		if((Level & LogLevels.WARN) == LogLevels.WARN) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "WARN ", GetCallingMethod(), message));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "WARN ", GetCallingMethod(), message, ex.Message, ex.StackTrace));
		}
	}

	public static void Warn(Exception ex, string message, params object[] args) {
		if((Level & LogLevels.WARN) == LogLevels.WARN) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "WARN ", GetCallingMethod(), string.Format(message, args)));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "WARN ", GetCallingMethod(), string.Format(message, args), ex.Message, ex.StackTrace));
		}
	}

	public static void Warn(string message) {
		if((Level & LogLevels.WARN) == LogLevels.WARN)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "WARN ", GetCallingMethod(), message));
	}

	public static void Warn(string message, params object[] args) {
		if((Level & LogLevels.WARN) == LogLevels.WARN)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "WARN ", GetCallingMethod(), string.Format(message, args)));
	}



	/// <summary>
	/// The bitwise test passes for any combined level that includes ERROR, not only a level of
	/// exactly ERROR.
	/// </summary>
	public static void Error(Exception ex) {
		if((Level & LogLevels.ERROR) == LogLevels.ERROR && ex != null)
			WriteText(string.Format(FORMATSTRING_STACKTRACE, DateTime.Now, "ERROR", GetCallingMethod(), ex.Message, ex.StackTrace));
	}

	public static void Error(Exception ex, string message) {
		if((Level & LogLevels.ERROR) == LogLevels.ERROR) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "ERROR", GetCallingMethod(), message));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "ERROR", GetCallingMethod(), message, ex.Message, ex.StackTrace));
		}
	}

	public static void Error(Exception ex, string message, params object[] args) {
		if((Level & LogLevels.ERROR) == LogLevels.ERROR) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "ERROR", GetCallingMethod(), string.Format(message, args)));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "ERROR", GetCallingMethod(), string.Format(message, args), ex.Message, ex.StackTrace));
		}
	}

	public static void Error(string message) {
		if((Level & LogLevels.ERROR) == LogLevels.ERROR)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "ERROR", GetCallingMethod(), message));
	}

	/// <summary>
	/// Nothing is formatted or written when ERROR is cleared, so the cost of a disabled call is the
	/// flag test plus building the args array.
	/// </summary>
	public static void Error(string message, params object[] args) {
		if((Level & LogLevels.ERROR) == LogLevels.ERROR)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "ERROR", GetCallingMethod(), string.Format(message, args)));
	}



	public static void Fatal(Exception ex) {
		if((Level & LogLevels.FATAL) == LogLevels.FATAL && ex != null)
			WriteText(string.Format(FORMATSTRING_STACKTRACE, DateTime.Now, "FATAL", GetCallingMethod(), ex.Message, ex.StackTrace));
	}

	public static void Fatal(Exception ex, string message) {
		if((Level & LogLevels.FATAL) == LogLevels.FATAL) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "FATAL", GetCallingMethod(), message));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "FATAL", GetCallingMethod(), message, ex.Message, ex.StackTrace));
		}
	}

	/// <summary>
	/// A null ex uses the plain format with the formatted message; otherwise the exception message
	/// and stack trace are added.
	/// </summary>
	public static void Fatal(Exception ex, string message, params object[] args) {
		if((Level & LogLevels.FATAL) == LogLevels.FATAL) {
			if(ex == null)
				WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "FATAL", GetCallingMethod(), string.Format(message, args)));
			else
				WriteText(string.Format(FORMATSTRING_MSG_STACKTRACE, DateTime.Now, "FATAL", GetCallingMethod(), string.Format(message, args), ex.Message, ex.StackTrace));
		}
	}

	public static void Fatal(string message) {
		if((Level & LogLevels.FATAL) == LogLevels.FATAL)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "FATAL", GetCallingMethod(), message));
	}

	/// <summary>
	/// Explicitly passing a null args array makes string.Format throw ArgumentNullException when
	/// FATAL is enabled.
	/// </summary>
	public static void Fatal(string message, params object[] args) {
		if((Level & LogLevels.FATAL) == LogLevels.FATAL)
			WriteText(string.Format(FORMATSTRING_MSG, DateTime.Now, "FATAL", GetCallingMethod(), string.Format(message, args)));
	}

	#endregion Methods
}
