/*
 * Declares an event delegate and its argument type, which adds no data to EventArgs.
 */
using System;

namespace MOHID.Studio.UI
{
    public delegate void PropertySpecEventHandler(Object sender, PropertySpecEventArgs e);

    /// <summary>
    /// Payload of PropertySpecEventHandler.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
    }
}
