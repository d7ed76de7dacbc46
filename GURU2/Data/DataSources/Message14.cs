/*
 * Declares a NEXRADMessage subclass whose Write override always throws NotSupportedException, so
 * instances cannot be serialized.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class Message14 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
        public override void Write(BinaryWriterBE bw)
        {
            throw new NotSupportedException();
        }
    }
}
