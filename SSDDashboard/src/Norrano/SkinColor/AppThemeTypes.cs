/*
 * The two themes carried by GuiAppThemeChangedEventArgs and AppThemeChangedEventHandler.
 */
namespace Norrano.SkinColor
{
    public enum AppThemeTypes
    {
        Light,
        Dark
    }
}
