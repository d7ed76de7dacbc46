/*
 * Kinds of events raised when data loads or a source is polled.
 */
namespace GURU2.Events
{
    public enum EventType { SweepLoaded, CutLoaded, RadarVolumeLoaded, DataSourcePolled }
}
