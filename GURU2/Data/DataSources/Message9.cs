/*
 * NEXRADMessage subtype that only declares two private header-size constants.
 */
using GURU.Core.IO;

namespace GURU2.Data.DataSources
{
    public class Message9 : NEXRADMessage
    {
        const int FILE_HEADER_SIZE = 24;
        const int CTM_HEADER_SIZE = 12;
    }
}
