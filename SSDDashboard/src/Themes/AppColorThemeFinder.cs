/*
 * Picks the window brushes and title or banner graphics for a MotherboardProductTypes value by
 * choosing a resource key in a switch and looking it up with TryFindResource on the given element.
 * The methods share no state; each call resolves against the element's resource scope as it stands
 * at call time. AL, BL and CL usually share one branch and every other value falls to the default,
 * except the app logo, which splits AL from BL and CL, and the company logo, which singles out AL.
 * Tile and title brushes fall back to a new transparent SolidColorBrush when a key is missing,
 * while the three canvas lookups return null and zero out their size outputs instead.
 */
using Norrano.SkinColor;
using System.Xaml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using MahApps.Metro;
using MahApps.Metro.Controls;

namespace SSDDashboard.Themes
{
    /// <summary>
    /// AppColorThemeFinder is a static class
    /// It's simply to find the application colors component for ...
    /// </summary>
    internal static class AppColorThemeFinder
    {
        /// <summary>
        /// Resource keys that TryFindResource looks up; a key renamed in the resource dictionaries
        /// must change here too, or the lookup quietly misses and the fallback path runs.
        /// </summary>
        private const string STR_RESOURCE_KEY_CROSSLINE = "CrossLineTileImageBrush";
        private const string STR_RESOURCE_KEY_CROSSLINE_NARROW = "CrossLineNarrowTileImageBrush";
        private const string STR_RESOURCE_KEY_CROSSLINE_NARROW_WIDE = "CrossLineNarrowWideTileImageBrush";
        private const string STR_RESOURCE_KEY_APP_LOGO_WINDOW_TITLE = "AppBarTitleSmartFanSymbolCanvas";
        private const string STR_RESOURCE_KEY_APP_SELTEVIA_LOGO_WINDOW_TITLE = "AppBarTitleSmartFanSelteviaSymbolCanvas";
        private const string STR_RESOURCE_KEY_APP_GAMING_LOGO_WINDOW_TITLE = "AppBarTitleSmartFanGamingSymbolCanvas";
        private const string STR_RESOURCE_KEY_APP_NORRANO_TITLE_SYMBOL = "AppBarTitleNorranoSymbolCanvas";
        private const string STR_RESOURCE_KEY_APP_SELTEVIA_TITLE_SYMBOL = "AppBarTitleSelteviaSymbolCanvas";
        private const string STR_RESOURCE_KEY_APP_BANNER = "AutoTuneBannerCanvas";
        private const string STR_RESOURCE_KEY_APP_SELTEVIA_BANNER = "AutoTuneSelteviaBannerCanvas";

        /// <summary>
        /// FindWindowBackgroundBrush
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <param name="bCrossPatternTileImageBrush"></param>
        /// <returns></returns>
        public static Brush FindWindowBackgroundBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType, bool bCrossPatternTileImageBrush = false)
        {
            // Stays null only when the default branch cannot find "WhiteColorBrush", so callers
            // may receive null for non-AL/BL/CL types.
            Brush newBackgroundBrush = null;

            switch (newMotherboardProductType)
            {
                case MotherboardProductTypes.AL:
                case MotherboardProductTypes.BL:
                case MotherboardProductTypes.CL:
                    // With the flag false the AL/BL/CL group never touches resources and gets a
                    // new opaque black SolidColorBrush on every call.
                    if (bCrossPatternTileImageBrush)
                    {
                        // The cast throws InvalidCastException if a resource under this key exists
                        // but is not a Brush; a missing key yields null, which casts without
                        // error.
                        newBackgroundBrush = (Brush)windowObject.TryFindResource("CrossPatternTileImageBrush");
                        // Missing tile resource falls back to the white brush; if that is also
                        // missing the method returns null.
                        if (newBackgroundBrush == null)
                        {
                            newBackgroundBrush = (Brush)windowObject.TryFindResource("WhiteColorBrush");
                        }
                    }
                    else
                    {
                        newBackgroundBrush = new SolidColorBrush(Colors.Black);
                    }
                    break;
                default:
                    // No null check here, unlike the tiled branch, so a missing white brush
                    // reaches the caller as null.
                    newBackgroundBrush = (Brush)windowObject.TryFindResource("WhiteColorBrush");
                    break;
            }
            return newBackgroundBrush;
        }

        /// <summary>
        /// FindWindowGlowBrush
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <param name="bOnlyFindStandard"></param>
        /// <returns></returns>
        public static Brush FindWindowGlowBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType, bool bOnlyFindStandard = true)
        {
            // The third parameter does not influence the result; only the product type selects the
            // brush.
            Brush newGlowBrush = null;

            switch (newMotherboardProductType)
            {
                case MotherboardProductTypes.AL:
                case MotherboardProductTypes.BL:
                case MotherboardProductTypes.CL:
                    // May return null when "AccentColorBrush" is not in scope for windowObject.
                    newGlowBrush = (Brush)windowObject.TryFindResource("AccentColorBrush");
                    break;
                default:
                    // Fully opaque, equal red, green and blue of 48, built fresh on each call so
                    // callers never share one instance.
                    newGlowBrush = new SolidColorBrush(Color.FromArgb(255, 48, 48, 48));
                    break;
            }
            return newGlowBrush;
        }

        /// <summary>
        /// 
        /// [Left] [Middle] [Right]
        /// 
        /// | Left  | Middle    | Right               | 
        /// | White |  White    | White, etc          |
        /// | White |  Oranger  | White, etc          |
        /// | Black |  Black    | CrosLine WhiteTile  |
        /// | Black |  Oranger  | CrosLine OrangerTile|
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <returns></returns>
        public static Brush FindLeftBackgroundWindowTitleBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType)
        {
            // Empty key means no tile for this product type; the check below maps that to a
            // transparent brush.
            string stringTitleId = string.Empty;
            Brush newTitleBrush = null;

            switch (newMotherboardProductType)
            {
                case MotherboardProductTypes.AL:
                case MotherboardProductTypes.BL:
                case MotherboardProductTypes.CL:
                    // Only the AL/BL/CL group gets a tiled image on the left; all other types get
                    // transparent.
                    stringTitleId = "LeftSideTileImageBrush";
                    break;
                default:
                    stringTitleId = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(stringTitleId) && !string.IsNullOrWhiteSpace(stringTitleId))
            {
                // Cast to ImageBrush, so a resource under this key must be an ImageBrush or the
                // cast throws; the other title methods cast to Brush and accept any brush type.
                newTitleBrush = (ImageBrush)windowObject.TryFindResource(stringTitleId);
                if (newTitleBrush == null)
                {
                    // Transparent rather than null, so callers can assign the result to a
                    // Background without a null check.
                    newTitleBrush = new SolidColorBrush(Colors.Transparent);
                }
            }
            else
            {
                newTitleBrush = new SolidColorBrush(Colors.Transparent);
            }
            return newTitleBrush;
        }

        /// <summary>
        /// FindRightBackgroundWindowTitleBrush
        /// The CrossLine <see cref="FrameworkElement"/> should resize between
        /// maximum and minimum in the wide range
        /// 
        /// [Left] [Middle] [Right]
        /// 
        /// | Left  | Middle    | Right               | 
        /// | White |  White    | White, etc          |
        /// | White |  Oranger  | White, etc          |
        /// | Black |  Black    | CrosLine WhiteTile  |
        /// | Black |  Oranger  | CrosLine OrangerTile|
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <returns></returns>
        public static Brush FindRightBackgroundWindowTitleBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType)
        {
            string stringTitleId = string.Empty;
            Brush newTitleBrush = null;

            switch (newMotherboardProductType)
            {
                case MotherboardProductTypes.AL:
                case MotherboardProductTypes.BL:
                case MotherboardProductTypes.CL:
                    // Uses the stretching cross-line tile, unlike the narrow method below, which
                    // picks a different key for the same group.
                    stringTitleId = STR_RESOURCE_KEY_CROSSLINE;
                    break;
                default:
                    stringTitleId = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(stringTitleId) && !string.IsNullOrWhiteSpace(stringTitleId))
            {
                // The result is never null: a missing resource and an empty key both fall through
                // to a new transparent brush.
                newTitleBrush = (Brush)windowObject.TryFindResource(stringTitleId);
                if (newTitleBrush == null)
                {
                    newTitleBrush = new SolidColorBrush(Colors.Transparent);
                }
            }
            else
            {
                newTitleBrush = new SolidColorBrush(Colors.Transparent);
            }
            return newTitleBrush;
        }



        /// <summary>
        /// FindRightNarrowBackgroundWindowTitleBrush
        /// The CrossLine <see cref="FrameworkElement"/> is a fixed width size
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <returns></returns>
        public static Brush FindRightNarrowBackgroundWindowTitleBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType)
        {
            string stringTitleId = string.Empty;
            Brush newTitleBrush = null;

            switch (newMotherboardProductType)
            {
                case MotherboardProductTypes.CL:
                case MotherboardProductTypes.AL:
                case MotherboardProductTypes.BL:
                    // The group is listed in another order, but it is the same AL/BL/CL set as the
                    // other methods; the key used is the narrow-wide one.
                    stringTitleId = STR_RESOURCE_KEY_CROSSLINE_NARROW_WIDE;
                    break;
                default:
                    stringTitleId = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(stringTitleId) && !string.IsNullOrWhiteSpace(stringTitleId))
            {
                newTitleBrush = (Brush)windowObject.TryFindResource(stringTitleId);
                if (newTitleBrush == null)
                {
                    newTitleBrush = new SolidColorBrush(Colors.Transparent);
                }
            }
            else
            {
                newTitleBrush = new SolidColorBrush(Colors.Transparent);
            }
            return newTitleBrush;
        }

        /// <summary>
        /// FindAppLogoWindowTitleBrush
        /// </summary>
        /// <param name="windowObject">[in] the object is used to find resources</param>
        /// <param name="newMotherboardProductType">[in] the object indicates the motherboard product type</param>
        /// <param name="pBrushWidth">[out] return logo width</param>
        /// <param name="pBrushHeight">[out] return logo height</param>
        /// <returns></returns>
        public static VisualBrush FindAppLogoWindowTitleBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType, out double pBrushWidth, out double pBrushHeight)
        {
            string stringTitleId = string.Empty;
            Canvas csTitle = null;
            VisualBrush returnBrush = null;
            // Default size reported for a found logo; the method never measures the canvas, so
            // these numbers must match the resource by hand.
            pBrushWidth = 405;
            pBrushHeight = 42;

            switch (newMotherboardProductType)
            {
                // Three outcomes: AL gets its own logo key, BL and CL share a second one, and
                // every other type uses the general logo key.
                case MotherboardProductTypes.AL:
                    stringTitleId = STR_RESOURCE_KEY_APP_SELTEVIA_LOGO_WINDOW_TITLE;
                    break;
                case MotherboardProductTypes.BL:
                case MotherboardProductTypes.CL:
                    stringTitleId = STR_RESOURCE_KEY_APP_GAMING_LOGO_WINDOW_TITLE;
                    break;
                default:
                    stringTitleId = STR_RESOURCE_KEY_APP_LOGO_WINDOW_TITLE;
                    break;
            }


            // The canvas is cast without a type check, so a non-Canvas resource under the key
            // throws.
            csTitle = (Canvas)windowObject.TryFindResource(stringTitleId);
            if (null == csTitle)
            {
                // On a miss both sizes become 0 and the result is null, so a caller sizing an
                // element from the outputs gets an empty box rather than a 405 by 42 hole.
                pBrushWidth = 0;
                pBrushHeight = 0;
                return returnBrush;
            }
            returnBrush = new VisualBrush();
            // The brush wraps the shared resource Canvas itself, not a copy, so changes to that
            // canvas show in every brush built from it.
            returnBrush.Visual = csTitle;
            // Stretch.None draws the canvas at its own size, which is why the fixed width and
            // height outputs are needed for layout.
            returnBrush.Stretch = Stretch.None;

            return returnBrush;
        }

        /// <summary>
        /// FindCompanyLogoWindowTitleBrush
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <param name="pBrushWidth"></param>
        /// <param name="pBrushHeight"></param>
        /// <returns></returns>
        public static VisualBrush FindCompanyLogoWindowTitleBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType, out double pBrushWidth, out double pBrushHeight)
        {
            string stringTitleId = string.Empty;
            Canvas csTitle = null;
            VisualBrush returnBrush = null;
            // Found-logo size is 160 by 44, reset to 0 by 0 when the lookup fails.
            pBrushWidth = 160;
            pBrushHeight = 44;

            switch (newMotherboardProductType)
            {
                // Only AL gets a separate title symbol; BL, CL and every other type share the
                // default symbol key.
                case MotherboardProductTypes.AL:
                    stringTitleId = STR_RESOURCE_KEY_APP_SELTEVIA_TITLE_SYMBOL;
                    break;
                default:
                    stringTitleId = STR_RESOURCE_KEY_APP_NORRANO_TITLE_SYMBOL;
                    break;
            }

            csTitle = (Canvas)windowObject.TryFindResource(stringTitleId);
            if (null == csTitle)
            {
                pBrushWidth = 0;
                pBrushHeight = 0;
                return returnBrush;
            }
            returnBrush = new VisualBrush();
            returnBrush.Visual = csTitle;
            returnBrush.Stretch = Stretch.None;

            return returnBrush;
        }

        /// <summary>
        /// FindAppBannerBrush
        /// </summary>
        /// <param name="windowObject"></param>
        /// <param name="newMotherboardProductType"></param>
        /// <param name="pBrushWidth"></param>
        /// <param name="pBrushHeight"></param>
        /// <returns></returns>
        public static VisualBrush FindAppBannerBrush(FrameworkElement windowObject, MotherboardProductTypes newMotherboardProductType, out double pBrushWidth, out double pBrushHeight)
        {
            string stringTitleId = string.Empty;
            Canvas csTitle = null;
            VisualBrush returnBrush = null;
            // Found-banner size is 512 by 65, reset to 0 by 0 when the lookup fails.
            pBrushWidth = 512;
            pBrushHeight = 65;

            switch (newMotherboardProductType)
            {
                case MotherboardProductTypes.AL:
                case MotherboardProductTypes.BL:
                case MotherboardProductTypes.CL:
                    // AL, BL and CL share one banner; only types outside that group use
                    // STR_RESOURCE_KEY_APP_BANNER.
                    stringTitleId = STR_RESOURCE_KEY_APP_SELTEVIA_BANNER;
                    break;
                default:
                    stringTitleId = STR_RESOURCE_KEY_APP_BANNER;
                    break;
            }

            csTitle = (Canvas)windowObject.TryFindResource(stringTitleId);
            if (null == csTitle)
            {
                pBrushWidth = 0;
                pBrushHeight = 0;
                return returnBrush;
            }
            // Same wrapping as the logo methods: a new VisualBrush around the resource canvas,
            // drawn unscaled.
            returnBrush = new VisualBrush();
            returnBrush.Visual = csTitle;
            returnBrush.Stretch = Stretch.None;

            return returnBrush;
        }
    }
}
