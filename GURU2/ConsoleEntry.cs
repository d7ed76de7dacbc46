using System.Drawing;

namespace GURU2
{
    /// <summary>
    /// A console line: its source tag, the tag's colour and the message.
    /// </summary>
    public class ConsoleEntry
    {
        public Color Color;
        public string Source;
        public string Message;

        public ConsoleEntry(Color Color, string Source, string Message)
        {
            this.Color = Color;
            this.Source = Source;
            this.Message = Message;
        }
    }
}
