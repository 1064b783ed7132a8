/*
 * Contract for typed event commands: senders pass a command of the category type to
 * ExecuteCommand, and receivers add or remove handlers for each concrete command type with Regist,
 * UnRegist or UnRegistAll.
 */
using System;

namespace SyleRen.EventUtil
{
	public interface IEventCommandObject
	{
		Type EventType { get; }
		int EventTypeHash { get; }
	}

	/// <summary>
	/// 이벤트 커맨드 실행
	/// </summary>
	public interface IEventCommunicator<EVENT_COMMAND_CATEGORY_TYPE>
	{
		/// <summary>
		/// The class and category constraints together allow only reference types that derive from
		/// or implement the category type.
		/// </summary>
		bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
	}

	/// <summary>
	/// 이벤트 커맨드 수신 등록
	/// </summary>
	public interface IEventCommunicatorRegister<EVENT_COMMAND_CATEGORY_TYPE>
	{
		bool Regist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
		bool UnRegist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
		bool UnRegistAll<EVENT_COMMAND_TYPE>() where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE;
	}
}
