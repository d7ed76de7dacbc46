using System.IO;

namespace GURU2.Rendering
{
    /// <summary>
    /// One glyph of a vector font file: its ID and character, its size, its vertex (v) and texture (t)
    /// box corners, and a Resolution x Resolution signed distance field.
    /// </summary>
    public class SignedDistanceField
    {
        public int ID;
        public char Character;
        public float Width, Height;
        public float x1v, x2v, y1v, y2v, x1t, x2t, y1t, y2t;
        public float[,] Distances;

        /// <summary>
        /// Reads a record: ID (int32), character (UTF-16 code unit), width, height, the vertex box
        /// x1 x2 y1 y2, the texture box x1 x2 y1 y2 (floats), then the field row by row.
        /// </summary>
        public static SignedDistanceField FromReader(BinaryReader br, int Resolution)
        {
            SignedDistanceField s = new SignedDistanceField();
            s.ID = br.ReadInt32();
            s.Character = (char)br.ReadUInt16();
            s.Width = br.ReadSingle(); s.Height = br.ReadSingle();
            s.x1v = br.ReadSingle(); s.x2v = br.ReadSingle(); s.y1v = br.ReadSingle(); s.y2v = br.ReadSingle();
            s.x1t = br.ReadSingle(); s.x2t = br.ReadSingle(); s.y1t = br.ReadSingle(); s.y2t = br.ReadSingle();
            s.Distances = new float[Resolution, Resolution];
            for (int i = 0; i < Resolution; i++)
                for (int k = 0; k < Resolution; k++)
                    s.Distances[i, k] = br.ReadSingle();
            return s;
        }
    }
}
