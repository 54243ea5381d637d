namespace ZENMEREX.NCapture.IE.Extension.Core.Interfaces
{
    /// <summary>
    /// Passes progress to the user and the user's cancel request to a running collection.
    /// </summary>
    public interface INotificationToken
    {
        /// <summary>
        /// Whether the user asked to cancel the collection.
        /// </summary>
        bool CancellationPending { get; }

        /// <summary>
        /// Shows a progress message.
        /// </summary>
        void UpdateProgressMessage(string aMessage);

        /// <summary>
        /// Shows two progress messages.
        /// </summary>
        void UpdateProgressMessage(string aMessage1, string aMessage2);
    }
}
