// Stand-in for the MahApps.Metro package: the accents and themes, and the application style that
// puts their brushes into the application's resources, where MetroWindow and the dialogs draw with them.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MahApps.Metro
{
    public class Accent
    {
        internal Accent(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; private set; }

        internal Color Color { get; private set; }
    }

    public class AppTheme
    {
        internal AppTheme(string name, Color background, Color foreground)
        {
            Name = name;
            Background = background;
            Foreground = foreground;
        }

        public string Name { get; private set; }

        internal Color Background { get; private set; }

        internal Color Foreground { get; private set; }
    }

    public static class ThemeManager
    {
        /// <summary>
        /// This stub holds four accents, where MahApps ships many more, so GetAccent gives null for
        /// other MahApps names such as Purple.
        /// </summary>
        private static readonly List<Accent> s_accents = new List<Accent>()
        {
            new Accent("Blue", Color.FromRgb(0x11, 0x9E, 0xDA)),
            new Accent("Orange", Color.FromRgb(0xFA, 0x68, 0x00)),
            new Accent("Red", Color.FromRgb(0xE5, 0x14, 0x00)),
            new Accent("Green", Color.FromRgb(0x60, 0xA9, 0x17))
        };

        private static readonly List<AppTheme> s_appThemes = new List<AppTheme>()
        {
            new AppTheme("Light", Colors.White, Colors.Black),
            new AppTheme("Dark", Color.FromRgb(0x25, 0x25, 0x25), Colors.White)
        };

        private static Tuple<AppTheme, Accent> s_appStyle = Tuple.Create<AppTheme, Accent>(null, null);

        public static IEnumerable<Accent> Accents
        {
            get { return s_accents; }
        }

        /// <summary>
        /// Null for an unknown name.
        /// </summary>
        public static Accent GetAccent(string accentName)
        {
            return s_accents.Find(accent => accent.Name == accentName);
        }

        /// <summary>
        /// Null for an unknown name.
        /// </summary>
        public static AppTheme GetAppTheme(string appThemeName)
        {
            return s_appThemes.Find(appTheme => appTheme.Name == appThemeName);
        }

        /// <summary>
        /// The theme (Item1) and accent (Item2) last applied; both null before the first change.
        /// </summary>
        public static Tuple<AppTheme, Accent> DetectAppStyle(Application app)
        {
            // The app argument is ignored here, unlike MahApps, which reads the style from the
            // application's resources.
            return s_appStyle;
        }

        public static void ChangeAppStyle(Application app, Accent newAccent, AppTheme newTheme)
        {
            if (newAccent == null)
                throw new ArgumentNullException("newAccent");
            if (newTheme == null)
                throw new ArgumentNullException("newTheme");

            app.Resources["AccentColorBrush"] = new SolidColorBrush(newAccent.Color);
            app.Resources["IdealForegroundColorBrush"] = new SolidColorBrush(Colors.White);
            app.Resources["WhiteColorBrush"] = new SolidColorBrush(newTheme.Background);
            app.Resources["BlackColorBrush"] = new SolidColorBrush(newTheme.Foreground);
            s_appStyle = Tuple.Create(newTheme, newAccent);
        }
    }
}
