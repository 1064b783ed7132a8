/*
 * Checks that the precompiled response serializer and the runtime type model from
 * ClientPacketCompiler write and read the same bytes. The known types map is read from the
 * precompiled serializer's private static field. Every non-enum entry becomes one theory case,
 * keyed by its integer. Each case fills an instance with distinct values, writes it with both
 * models and cross-reads: bytes from one model, read back by the other and rewritten, must equal
 * that model's own output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf.Meta;
using VELROVIK.ClientServerPacket;
using VELROVIK.ClientServerPacket.ToClient;
using Xunit;

namespace FOMClient.Tests
{
	public class ResponseSerializerTests
	{
		static readonly TypeModel m_Precompiled = new FOMClientPacketDataSerializerResponse();
		static readonly TypeModel m_Runtime = ClientPacketCompiler.ExportTypeModelResponse();
		/// <summary>
		/// Reflection reads the private static knownTypes dictionary. If the field were renamed or
		/// moved, GetField would return null and the class initializer would throw.
		/// </summary>
		static readonly Dictionary<Type, int> m_KnownTypes = (Dictionary<Type, int>)typeof(FOMClientPacketDataSerializerResponse)
			.GetField("knownTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		public static IEnumerable<object[]> MessageKeys()
		{
			// Enums are skipped because they are not messages. Sorting by key keeps the theory
			// cases in a stable order.
			return m_KnownTypes.Where(arg_Pair => !arg_Pair.Key.IsEnum).OrderBy(arg_Pair => arg_Pair.Value).Select(arg_Pair => new object[] { arg_Pair.Value });
		}

		[Theory]
		[MemberData(nameof(MessageKeys))]
		public void PrecompiledAndRuntimeModelReadEachOthersBytes(int arg_Key)
		{
			// Finds the type again from its integer key, because the theory data carries only the
			// key.
			Type type = m_KnownTypes.First(arg_Pair => arg_Pair.Value == arg_Key).Key;
			int counter = 0;
			object filled = Fill(type, ref counter, 0);

			byte[] precompiled = Write(m_Precompiled, filled);
			byte[] runtime = Write(m_Runtime, filled);
			Assert.NotEmpty(precompiled);
			// Runtime bytes must survive a read by the runtime model and a rewrite. The
			// precompiled bytes are also fed through that read, so both models must accept the
			// same wire data.
			Assert.Equal(runtime, Write(m_Runtime, Read(m_Runtime, precompiled, type)));
			Assert.Equal(precompiled, Write(m_Precompiled, Read(m_Precompiled, runtime, type)));
		}

		static byte[] Write(TypeModel arg_Model, object arg_Value)
		{
			var stream = new MemoryStream();
			arg_Model.Serialize(stream, arg_Value);
			return stream.ToArray();
		}

		static object Read(TypeModel arg_Model, byte[] arg_Bytes, Type arg_Type)
		{
			// Passing null as the existing value makes the model create a new instance of
			// arg_Type.
			return arg_Model.Deserialize(new MemoryStream(arg_Bytes), null, arg_Type);
		}

		// every public field and settable property gets a distinct non-default value
		static object Fill(Type arg_Type, ref int arg_Counter, int arg_Depth)
		{
			// The counter rises on every call, including calls for lists and objects. For a type
			// with an int then a string member, the object takes 1, the int gets 2 and the string
			// "s3".
			int n = ++arg_Counter;
			if (arg_Type == typeof(int)) return n;
			// The offset pushes longs past the int range, so a long written as a 32-bit value
			// would show up as a mismatch.
			if (arg_Type == typeof(long)) return 100000000000L + n;
			if (arg_Type == typeof(short)) return (short)n;
			if (arg_Type == typeof(bool)) return true;
			if (arg_Type == typeof(string)) return "s" + n;
			if (arg_Type == typeof(byte[])) return new byte[] { 1, 2, (byte)n };
			if (arg_Type == typeof(TimeSpan)) return TimeSpan.FromSeconds(n);
			// Seconds wrap with n % 60 so the DateTime stays valid however many values were filled
			// before.
			if (arg_Type == typeof(DateTime)) return new DateTime(2020, 1, 2, 3, 4, n % 60, DateTimeKind.Utc);
			// Picks the last non-zero enum value, because zero is the default and may not be
			// written. An enum with no non-zero value makes Last throw.
			if (arg_Type.IsEnum) return Enum.GetValues(arg_Type).Cast<object>().Last(arg_Value => Convert.ToInt64(arg_Value) != 0);
			if (arg_Type.IsGenericType && arg_Type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(arg_Type);
				// Lists get two elements at the same depth, so repeated fields are exercised with
				// more than one entry.
				for (int i = 0; i < 2; ++i)
					list.Add(Fill(arg_Type.GetGenericArguments()[0], ref arg_Counter, arg_Depth));
				return list;
			}
			// Anything else is treated as a nested message. Depth 5 is the limit, which stops a
			// self-referencing type from recursing forever.
			Assert.True(arg_Depth < 5, "too deep at " + arg_Type);
			object value = Activator.CreateInstance(arg_Type);
			// Read-only fields are skipped because SetValue cannot set them.
			foreach (FieldInfo field in arg_Type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(arg_Field => !arg_Field.IsInitOnly))
				field.SetValue(value, Fill(field.FieldType, ref arg_Counter, arg_Depth + 1));
			// Only properties with a public setter and no index parameters are filled.
			foreach (PropertyInfo property in arg_Type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(arg_Property => arg_Property.GetSetMethod() != null && arg_Property.GetIndexParameters().Length == 0))
				property.SetValue(value, Fill(property.PropertyType, ref arg_Counter, arg_Depth + 1));
			return value;
		}
	}
}
