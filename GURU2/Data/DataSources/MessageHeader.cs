/*
 * Parses the start of a big-endian binary product message from a stream. L3Sweep skips a 10-byte
 * prefix and reads a 30-character text header. It then hands the same DualBinaryReader to
 * MessageHeaderBlock and ProductRequestMessageBlock in turn. Each block constructor consumes its
 * fields in declaration order, so the blocks must be built in this sequence on a reader positioned
 * at the prefix.
 */
using GURU.Core.IO;
using GURU2.Polling;
using Microsoft.Research.Science.Data.NetCDF4;

using System;
using System.IO;


namespace GURU2.Data.DataSources
{
	public class MessageHeaderBlock
	{
		public Int16 MessageCode;
		public UInt16 MessageJulianDate;
		public UInt32 MessageSecondSinceMidnight;
		public UInt32 MessageLength;
		public UInt16 SourceID;
		public UInt16 DestinationID;
		public UInt16 BlockCount;


		/// <summary>
		/// Consumes 18 bytes big-endian (2+2+4+4+2+2+2). Reordering these reads would shift every
		/// later field.
		/// </summary>
		public MessageHeaderBlock(DualBinaryReader br)
		{
			MessageCode = br.ReadInt16BE();
			MessageJulianDate = br.ReadUInt16BE();
			MessageSecondSinceMidnight = br.ReadUInt32BE();
			MessageLength = br.ReadUInt32BE();
			SourceID = br.ReadUInt16BE();
			DestinationID = br.ReadUInt16BE();
			BlockCount = br.ReadUInt16BE();
		}
	}

	public class ProductDescriptionBlock
	{


		public ProductDescriptionBlock()
		{
			
		}
	}

	public class ProductRequestMessageBlock
	{
		public UInt16 BlockLength;
		public UInt16 ProductCode;
		public UInt16 Flags;
		public UInt16 SequenceNumber;
		public UInt16 ProductCount;
		public UInt16 RequestInterval;
		public UInt16 VolumeJulianDate;
		public Int32 VolumeSecondsAfterMidnight;
		public Int16[] ProductDependentValues;

		/// <summary>
		/// Consumes 28 bytes: seven 16-bit fields, one 32-bit seconds value and five signed 16-bit
		/// values.
		/// </summary>
		public ProductRequestMessageBlock(DualBinaryReader br)
		{
			BlockLength = br.ReadUInt16BE();
			ProductCode = br.ReadUInt16BE();
			Flags = br.ReadUInt16BE();
			SequenceNumber = br.ReadUInt16BE();
			ProductCount = br.ReadUInt16BE();
			RequestInterval = br.ReadUInt16BE();
			VolumeJulianDate = br.ReadUInt16BE();
			VolumeSecondsAfterMidnight = br.ReadInt32BE();
			ProductDependentValues = new Int16[5];
			for (int i = 0; i < ProductDependentValues.Length; i++)
				ProductDependentValues[i] = br.ReadInt16BE();
		}
	}

	public class L3Sweep
	{
		public char[] TextHeader;
		public MessageHeaderBlock MessageHeader;
		public ProductRequestMessageBlock ProductRequestMessage;

		public L3Sweep(MemoryStream m)
		{
			var br = new DualBinaryReader(m);
			br.ReadBytes(10);
			TextHeader = br.ReadChars(30);
			MessageHeader = new MessageHeaderBlock(br);
			// A two-byte divider of 0xFFFF (-1 as Int16) must sit between the two blocks. Any
			// other value aborts the parse, after its two bytes are already consumed.
			if(!ReadDivider(br)) throw new Exception("mangled file");
			ProductRequestMessage = new ProductRequestMessageBlock(br);


		}

		private static bool ReadDivider(DualBinaryReader br)
		{
			var posOne = br.ReadInt16BE();
			if(!(posOne == -1))
			{
				return false;
			}
			return true;
		}
	}
}
