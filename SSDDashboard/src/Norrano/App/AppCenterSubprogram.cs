namespace Norrano.App
{
    /// <summary>
    /// What the App Center records of an installed program.
    /// </summary>
    public class AppCenterSubprogram
    {
        public string Version { get; set; }
    }
}
