namespace Norrano.SkinColor
{
    /// <summary>
    /// The product lines whose look the window takes.
    /// </summary>
    public enum MotherboardProductTypes
    {
        Unknown,
        X570Series,
        AL,
        BL,
        CL
    }
}
