namespace Norrano.SkinColor
{
    /// <summary>
    /// The skin settings of the window; the window starts from its own defaults, Orange on Light.
    /// </summary>
    public class GuiSkinInfo
    {
    }
}
