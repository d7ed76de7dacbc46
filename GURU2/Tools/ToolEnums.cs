/*
 * Enumerations for prompt input kinds, solar tool states and resize-handle corners.
 */
namespace GURU2
{
    public enum PromptWindowInputType { Text, Float, Dropdown, File }
}

namespace GURU2.Tools
{
    public enum SolarToolStatus { UNSET, AWAITING__LOW, AWAITING__HIGH, DETECTION }

    public enum ResizeHandle { None, TopLeft, TopRight, BottomLeft, BottomRight }
}
