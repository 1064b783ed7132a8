/*
 * Logging contract: a logger takes writers through AddWriter and accepts entries made of a level,
 * a numeric id and either plain or formatted text, and each writer reports an EnableLoggingLevel.
 */
using System;

namespace SyleRen.Log
{
	/// <summary>
	/// 로그 등급, 아래로 갈수록 높다
	/// </summary>
	public enum LogTypes
	{
		DEBUG = 0,
		INFO,
		WARNING,
		ERROR,
		EXCEPTION,
	}

	public interface ILogWriter
	{
		LogTypes EnableLoggingLevel { get; }
		void Write(LogTypes logType, ushort logId, string text);
	}

	public interface ILogger
	{
		void AddWriter(ILogWriter writer);
		void Write(LogTypes logType, ushort logId, string str);
		void Write(LogTypes logType, ushort logId, string format, params object[] args);
	}
}
