/*
 * Carries a newly chosen accent colour, either in an event-args object whose AccentColor is fixed
 * once constructed or as the delegate's argument.
 */
using System;

namespace Norrano.SkinColor
{
    public delegate void AppAccentColorChangedEventHandler(GuiAccentColors newAccentColor);

    public class GuiAccentColorChangedEventArgs : EventArgs
    {
        public GuiAccentColorChangedEventArgs(GuiAccentColors accentColor)
        {
            AccentColor = accentColor;
        }

        public GuiAccentColors AccentColor { get; private set; }
    }
}
