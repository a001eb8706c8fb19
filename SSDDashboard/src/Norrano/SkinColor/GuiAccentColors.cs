/*
 * Four accent colours, whose names match the accent names that ThemeManager.GetAccent finds in its
 * list.
 */
namespace Norrano.SkinColor
{
    public enum GuiAccentColors
    {
        Blue,
        Orange,
        Red,
        Green
    }
}
