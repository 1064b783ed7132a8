/*
 * Checks three framework utilities without the engine. The event bus delivers a command only to
 * handlers registered for its exact type. The logger passes a line to a writer only at or above
 * the writer's level. The memory wrapper's Remove drops bytes from the front. The class has no
 * Collection attribute and opens no GameWorld.
 */
using System.Collections.Generic;
using SyleRen.EventUtil;
using SyleRen.Log;
using SyleRen.MemoryUtil;
using Xunit;

namespace FOMClient.Tests
{
	public class FrameworkTests
	{
		interface IGameEvent { }
		class CoinChanged : IGameEvent { public int Coin; }
		class LevelUp : IGameEvent { }

		[Fact]
		public void EventBusDeliversByCommandTypeUntilUnregistered()
		{
			var bus = new EventCommunicator<IGameEvent>();
			var seen = new List<int>();
			System.Action<CoinChanged> handler = e => seen.Add(e.Coin);

			// With no handler registered yet, ExecuteCommand returns false and nothing is seen.
			Assert.False(bus.ExecuteCommand(new CoinChanged { Coin = 1 }));
			bus.Regist(handler);
			Assert.True(bus.ExecuteCommand(new CoinChanged { Coin = 2 }));
			// LevelUp has no handler, so the call returns false. Only the 2 sent while the handler
			// was registered reaches the list.
			Assert.False(bus.ExecuteCommand(new LevelUp()));
			bus.UnRegist(handler);
			Assert.False(bus.ExecuteCommand(new CoinChanged { Coin = 3 }));
			Assert.Equal(new[] { 2 }, seen);
		}

		class ListWriter : ILogWriter
		{
			public List<string> Lines = new List<string>();
			public LogTypes EnableLoggingLevel { get { return LogTypes.ERROR; } }
			public void Write(LogTypes logType, ushort logId, string text) { Lines.Add(text); }
		}

		[Fact]
		public void LoggerWritesOnlyAtOrAboveTheWritersLevel()
		{
			var logger = new Logger();
			var writer = new ListWriter();
			logger.AddWriter(writer);

			logger.Write(LogTypes.WARNING, 1, "warn {0}", 1);
			logger.Write(LogTypes.EXCEPTION, 2, "boom {0}", 2);
			// The writer's level is ERROR, so WARNING is dropped. EXCEPTION ranks at or above it
			// and is written with its arguments formatted in, as "boom 2".
			Assert.Equal(new[] { "boom 2" }, writer.Lines);
		}

		[Fact]
		public void MemoryWrapperRemoveShiftsTheRestAndRefusesOverLength()
		{
			var memory = new MemoryWrapper(new byte[8], 0, 8);
			memory.Write(new byte[] { 1, 2, 3, 4, 5 }, 0, 5);
			// Writing 5 bytes leaves the position at 5. Removing 2 shifts 3, 4 and 5 to the front
			// and moves the position to 3.
			memory.Remove(2);

			Assert.Equal(3, memory.Position);
			Assert.Equal(new byte[] { 3, 4, 5 }, memory.GetReadStreamOnWrited().ToArray());
			// Only 3 written bytes remain, so removing 4 throws.
			Assert.Throws<System.ArgumentException>(() => memory.Remove(4));
		}
	}
}
