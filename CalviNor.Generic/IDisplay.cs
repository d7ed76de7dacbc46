namespace CalviNor.Generic
{
    /// <summary>An object that a property grid shows by a text of its own.</summary>
    public interface IDisplay
    {
        string Text { get; }
    }
}
