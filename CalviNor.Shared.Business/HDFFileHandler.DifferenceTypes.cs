/*
 * Declares a nested enum of two difference kinds, OneMinus2 and PercentageChange.
 */
namespace CalviNor.Shared.Business
{
    public static partial class HDFFileHandler
    {
        public enum DifferenceTypes
        {
            OneMinus2 = 0,
            PercentageChange = 1
        }
    }
}
