namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Handler of a node's Updated event.
    /// </summary>
    public delegate void NodeEventHandler(INode node);
}
