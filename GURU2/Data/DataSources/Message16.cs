/*
 * A NEXRADMessage subclass whose Write always throws NotSupportedException when called.
 */
using GURU.Core.IO;
using System;

namespace GURU2.Data.DataSources
{
    public class Message16 : NEXRADMessage
    {
        public override void Write(BinaryWriterBE bw)
        {
            throw new NotSupportedException();
        }
    }
}
