/*
 * Reads and writes one 2432-byte status frame: a 16-byte common header followed by 27 two-byte
 * fields, taken in declaration order with no scaling. The constructor records where it began,
 * reads those 70 bytes and seeks past the rest of the frame. Write lays the same fields into a
 * zeroed frame-sized buffer after the leading CTM_HEADER_SIZE space and writes the whole buffer.
 */
using GURU.Core.IO;
using System.IO;

namespace GURU2.Data.DataSources
{
    public class Message2 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        const int TOTAL_MESSAGE_SIZE = 2432;

        /// <summary>
        /// Position at which the constructor began; the closing seek measures the bytes consumed
        /// from here.
        /// </summary>
        long MessageOffset;

        public ushort RDAStatus;                            // 0=StartUp, 2=Standby, 3=Restart, 4=Operate, 5=Playback
        public ushort OperabilityStatus;
        public ushort ControlStatus;
        public ushort AuxiliaryGeneratorState;
        public ushort AverageTransmitterPower;              // W
        public short HorizontalReflectivityCalibrationCorrection;     // dB
        public ushort DataTransmissionEnabled;              // Bit array [3] = Refl 
        public short VolumeCoveragePatternNumber;
        public ushort RDAControlAuthorization;
        public ushort RDABuildNumber;
        public ushort OperationalMode;
        public ushort SuperResolutionStatus;
        public ushort ClutterMitigationStatus;
        public ushort AVSETStatus;
        public ushort RDAAlarmSummary;
        public ushort CommandAcknowledgement;
        public ushort ChannelControlStatus;
        public ushort SpotBlankingStatus;
        public ushort BypassMapGenerationDate;
        public ushort BypassMapGenerationTime;
        public ushort ClutterMapGenerationDate;
        public ushort ClutterMapGenerationTime;
        public short VerticalReflectivityCalibrationCorrection;
        public ushort TransitionPowerSourceStatus;
        public ushort RMSControlStatus;
        public ushort PerformanceCheckStatus;
        public ushort AlarmCodes;

        /// <summary>
        /// Expects din at the first header byte, CTM_HEADER_SIZE bytes into the frame, as in
        /// Message1.
        /// </summary>
        public Message2(BinaryReaderBE din) : base()
        {
            MessageOffset = din.BaseStream.Position;
            MessageSize = din.ReadUInt16();
            ChannelID = din.ReadByte();
            MessageType = din.ReadByte();
            SequenceNumber = din.ReadUInt16();
            JulianDate = din.ReadUInt16();
            MillisecondsSinceMidnight = din.ReadInt32();
            MessageSegments = din.ReadUInt16();
            SegmentNumber = din.ReadUInt16();
            // Body fields start 16 bytes after MessageOffset; each is two bytes and kept raw, read
            // signed where the field is a short.
            RDAStatus = din.ReadUInt16();
            OperabilityStatus = din.ReadUInt16();
            ControlStatus = din.ReadUInt16();
            AuxiliaryGeneratorState = din.ReadUInt16();
            AverageTransmitterPower = din.ReadUInt16();
            HorizontalReflectivityCalibrationCorrection = din.ReadInt16();
            DataTransmissionEnabled = din.ReadUInt16();
            VolumeCoveragePatternNumber = din.ReadInt16();
            RDAControlAuthorization = din.ReadUInt16();
            RDABuildNumber = din.ReadUInt16();
            OperationalMode = din.ReadUInt16();
            SuperResolutionStatus = din.ReadUInt16();
            ClutterMitigationStatus = din.ReadUInt16();
            AVSETStatus = din.ReadUInt16();
            RDAAlarmSummary = din.ReadUInt16();
            CommandAcknowledgement = din.ReadUInt16();
            ChannelControlStatus = din.ReadUInt16();
            SpotBlankingStatus = din.ReadUInt16();
            BypassMapGenerationDate = din.ReadUInt16();
            BypassMapGenerationTime = din.ReadUInt16();
            ClutterMapGenerationDate = din.ReadUInt16();
            ClutterMapGenerationTime = din.ReadUInt16();
            VerticalReflectivityCalibrationCorrection = din.ReadInt16();
            TransitionPowerSourceStatus = din.ReadUInt16();
            RMSControlStatus = din.ReadUInt16();
            PerformanceCheckStatus = din.ReadUInt16();
            AlarmCodes = din.ReadUInt16();

            // After 16 + 27 * 2 = 70 bytes, this moves ahead 2432 - 70 - 12 = 2350, leaving the
            // stream at MessageOffset + 2420. Adding a field above shortens the skip by its size
            // and keeps that end point.
            din.BaseStream.Position += TOTAL_MESSAGE_SIZE - (din.BaseStream.Position - MessageOffset) - CTM_HEADER_SIZE;
        }

        public override void Write(BinaryWriterBE bw)
        {
            // Zeroed buffer of the full frame length; whatever the writes below don't reach goes
            // out as zero.
            byte[] b = new byte[TOTAL_MESSAGE_SIZE];
            MemoryStream ms = new MemoryStream(b);
            BinaryWriterBE mw = new BinaryWriterBE(ms);

            // Twelve zero chars are written ahead of the header, where the frame's CTM_HEADER_SIZE
            // leading bytes go.
            mw.Write(new char[CTM_HEADER_SIZE]);

            // Same order as the constructor reads; a field moved in one place must move in the
            // other, or the round trip shifts every later value.
            mw.Write(MessageSize);
            mw.Write(ChannelID);
            mw.Write(MessageType);
            mw.Write(SequenceNumber);
            mw.Write(JulianDate);
            mw.Write(MillisecondsSinceMidnight);
            mw.Write(MessageSegments);
            mw.Write(SegmentNumber);
            mw.Write(RDAStatus);
            mw.Write(OperabilityStatus);
            mw.Write(ControlStatus);
            mw.Write(AuxiliaryGeneratorState);
            mw.Write(AverageTransmitterPower);
            mw.Write(HorizontalReflectivityCalibrationCorrection);
            mw.Write(DataTransmissionEnabled);
            mw.Write(VolumeCoveragePatternNumber);
            mw.Write(RDAControlAuthorization);
            mw.Write(RDABuildNumber);
            mw.Write(OperationalMode);
            mw.Write(SuperResolutionStatus);
            mw.Write(ClutterMitigationStatus);
            mw.Write(AVSETStatus);
            mw.Write(RDAAlarmSummary);
            mw.Write(CommandAcknowledgement);
            mw.Write(ChannelControlStatus);
            mw.Write(SpotBlankingStatus);
            mw.Write(BypassMapGenerationDate);
            mw.Write(BypassMapGenerationTime);
            mw.Write(ClutterMapGenerationDate);
            mw.Write(ClutterMapGenerationTime);
            mw.Write(VerticalReflectivityCalibrationCorrection);
            mw.Write(TransitionPowerSourceStatus);
            mw.Write(RMSControlStatus);
            mw.Write(PerformanceCheckStatus);
            mw.Write(AlarmCodes);

            // The whole 2432-byte buffer is written, however many fields were filled in.
            bw.Write(b);
        }
    }
}
