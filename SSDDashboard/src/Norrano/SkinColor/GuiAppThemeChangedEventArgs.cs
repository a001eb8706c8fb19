/*
 * Carries a newly chosen theme, either in event args whose AppTheme is fixed once constructed or
 * as the delegate's argument.
 */
using System;

namespace Norrano.SkinColor
{
    public delegate void AppThemeChangedEventHandler(AppThemeTypes newAppTheme);

    public class GuiAppThemeChangedEventArgs : EventArgs
    {
        public GuiAppThemeChangedEventArgs(AppThemeTypes appTheme)
        {
            AppTheme = appTheme;
        }

        public AppThemeTypes AppTheme { get; private set; }
    }
}
