using com.google.protobuf;

namespace evvenor
{
	/// <summary>
	/// Field helpers shared by the generated message halves: string fields held as a String or as UTF-8 bytes,
	/// and repeated message fields held as a list.
	/// </summary>
	internal static class WireFields
	{
		/// <summary>The string value; bytes that are valid UTF-8 are replaced by their decoded string.</summary>
		internal static string text(ref object field)
		{
			ByteString bytes = field as ByteString;
			if (bytes == null)
			{
				return (string)field;
			}
			string s = bytes.toStringUtf8();
			if (Internal.isValidUtf8(bytes))
			{
				field = s;
			}
			return s;
		}

		/// <summary>The UTF-8 bytes; a string is replaced by its encoding so that size and write share it.</summary>
		internal static ByteString bytes(ref object field)
		{
			string s = field as string;
			if (s == null)
			{
				return (ByteString)field;
			}
			ByteString b = ByteString.copyFromUtf8(s);
			field = b;
			return b;
		}

		internal static int size(int number, java.util.List messages)
		{
			int size = 0;
			foreach (MessageLite message in messages)
			{
				size += CodedOutputStream.computeMessageSize(number, message);
			}
			return size;
		}

		internal static void write(CodedOutputStream output, int number, java.util.List messages)
		{
			foreach (MessageLite message in messages)
			{
				output.writeMessage(number, message);
			}
		}

		internal static bool initialized(java.util.List messages)
		{
			foreach (MessageLite message in messages)
			{
				if (!message.isInitialized())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The list a builder hands to the message it builds; a list the builder owns is frozen first.</summary>
		internal static java.util.List built(ref java.util.List list, RepeatedFieldBuilder fieldBuilder, ref int bitField0, int bit)
		{
			if (fieldBuilder != null)
			{
				return fieldBuilder.build();
			}
			if ((bitField0 & bit) == bit)
			{
				list = java.util.Collections.unmodifiableList(list);
				bitField0 &= ~bit;
			}
			return list;
		}
	}
}
