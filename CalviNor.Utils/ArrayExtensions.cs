namespace CalviNor.Utils
{
    /// <summary>Array conversions for serializers that cannot write rectangular arrays (the grid's JSON view).</summary>
    public static class ArrayExtensions
    {
        public static T[][] ConvertMultiDimensionalToJagged<T>(this T[,] array)
        {
            if (array == null) return null;
            var jagged = new T[array.GetLength(0)][];
            for (int i = 0; i < jagged.Length; i++)
            {
                jagged[i] = new T[array.GetLength(1)];
                for (int j = 0; j < jagged[i].Length; j++)
                    jagged[i][j] = array[i, j];
            }
            return jagged;
        }
    }
}
