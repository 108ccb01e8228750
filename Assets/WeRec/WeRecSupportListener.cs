namespace WeRec
{
    /// <summary>
    /// Marks a listener for the device support check; the answer comes by Unity message.
    /// </summary>
    public interface WeRecSupportListener
    {
    }
}
