namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a node of a node map.
    /// </summary>
    public interface INode
    {
    }
}
