namespace Norrano.MultiLanguage
{
    /// <summary>
    /// The region of the language file that holds a text.
    /// </summary>
    public enum MessageType
    {
        SSDDashboard,
        Miscellany
    }
}
