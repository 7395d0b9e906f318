namespace SpinnakerNET.GenApi
{
    /// <summary>
    /// Interface of a category node.
    /// </summary>
    public interface ICategory
    {
    }
}
