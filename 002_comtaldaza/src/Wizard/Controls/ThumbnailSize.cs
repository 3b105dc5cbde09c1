namespace com.taldaza.Wizard.Controls
{
    /// <summary>
    /// Defines several sizes of a thumbnail image
    /// </summary>
    public enum ThumbnailSize
    {
        /// <summary>
        /// Ordered from smallest to largest; code comparing values relies on this order.
        /// </summary>
        Small,
        Medium,
        Large,
        VeryLarge
    }
}
