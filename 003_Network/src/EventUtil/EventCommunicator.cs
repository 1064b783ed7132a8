/*
 * Routes commands to handlers by command type. Each type's int hash from EventCommandObject keys
 * one ActionExcuter, which holds a multicast delegate of the registered handlers. Regist creates
 * the executor on first use and adds to it. UnRegist, UnRegistAll and ExecuteCommand look the
 * executor up and return false when none exists. Entries stay in the dictionary after their
 * handlers are removed, so an emptied type makes ExecuteCommand return false through its null
 * delegate.
 */
using System;
using System.Collections.Generic;


namespace SyleRen.EventUtil {
	public class EventCommunicator<EVENT_COMMAND_CATEGORY_TYPE> : IEventCommunicator<EVENT_COMMAND_CATEGORY_TYPE>, IEventCommunicatorRegister<EVENT_COMMAND_CATEGORY_TYPE> {
		/// <summary>
		/// Maps each command type's hash to its executor; entries are added only in Regist and
		/// never removed.
		/// </summary>
		private Dictionary<int, IActionExcuter> eventActionDictionary = null;

		public EventCommunicator() {
			this.eventActionDictionary = new Dictionary<int, IActionExcuter>();
		}

		public bool Regist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE {
			int hash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

			IActionExcuter excuterInterface = null;
			ActionExcuter<EVENT_COMMAND_TYPE> excuter = null;

			if (this.eventActionDictionary.TryGetValue(hash, out excuterInterface)) {
				// すでにあるExcuter取得
				excuter = excuterInterface as ActionExcuter<EVENT_COMMAND_TYPE>;
			} else {
				// 新規Excuter作成
				excuter = new ActionExcuter<EVENT_COMMAND_TYPE>();
				this.eventActionDictionary.Add(hash, excuter);
				excuterInterface = excuter;
			}

			// Registering the same action twice makes it run twice per command, since delegate
			// combination keeps duplicates.
			excuter.Regist(action);

			return true;
		}

		public bool UnRegist<EVENT_COMMAND_TYPE>(Action<EVENT_COMMAND_TYPE> action) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE {
			int hash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

			// Excuter取得
			// 無ければ処理なし
			IActionExcuter excuterInterface = null;
			if (!this.eventActionDictionary.TryGetValue(hash, out excuterInterface)) {
				return false;
			}

			ActionExcuter<EVENT_COMMAND_TYPE> excuter = excuterInterface as ActionExcuter<EVENT_COMMAND_TYPE>;

			// Delegate subtraction removes the last matching occurrence, and true is returned even
			// if the action was never registered.
			excuter.UnRegist(action);

			return true;
		}

		public bool UnRegistAll<EVENT_COMMAND_TYPE>() where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE {
			int hash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

			// Excuter取得
			// 無ければ処理なし
			IActionExcuter excuterInterface = null;
			if (!this.eventActionDictionary.TryGetValue(hash, out excuterInterface)) {
				return false;
			}

			// Returns false when the executor exists but already has no handlers.
			return excuterInterface.UnRegistAll();
		}

		public bool ExecuteCommand<EVENT_COMMAND_TYPE>(EVENT_COMMAND_TYPE command) where EVENT_COMMAND_TYPE : class, EVENT_COMMAND_CATEGORY_TYPE {
			int hash = EventCommandObject<EVENT_COMMAND_TYPE>.eventTypeHash;

			// Excuter取得
			// 無ければ処理なし
			IActionExcuter excuterInterface = null;
			if (!this.eventActionDictionary.TryGetValue(hash, out excuterInterface)) {
				return false;
			}

			ActionExcuter<EVENT_COMMAND_TYPE> excuter = excuterInterface as ActionExcuter<EVENT_COMMAND_TYPE>;

			// Handlers run synchronously in registration order; an exception from one stops the
			// rest and reaches the caller.
			return excuter.Do(command);
		}


		/// <summary>
		/// Lets the non-generic dictionary clear an executor without knowing its command type.
		/// </summary>
		private interface IActionExcuter {
			bool UnRegistAll();
		}

		private class ActionExcuter<EVENT_COMMAND_TYPE> : IActionExcuter {
			private Action<EVENT_COMMAND_TYPE> eventAction;

			public ActionExcuter() {
				this.eventAction = null;
			}

			public void Regist(Action<EVENT_COMMAND_TYPE> action) {
				this.eventAction += action;
			}

			public void UnRegist(Action<EVENT_COMMAND_TYPE> action) {
				this.eventAction -= action;
			}

			public bool UnRegistAll() {
				if (this.eventAction == null) {
					return false;
				}
				// Once the delegate is null, Do returns false until a later Regist adds a handler.
				this.eventAction = null;
				return true;
			}

			public bool Do(EVENT_COMMAND_TYPE command) {
				if (this.eventAction == null) {
					return false;
				}
				this.eventAction(command);
				return true;
			}
		}

	}
}
