/*
 * Converts colors between WPF Color, GDI+ Color and HTML strings, copying the alpha, red, green
 * and blue channels unchanged; both HTML conversions pass through the GDI+ type and
 * System.Drawing.ColorTranslator.
 */
using Melralor.Public.GraphicProcessing;
using System.Windows.Media;

using System.Drawing;

namespace RadialSoftenLib
{
    internal static class ColorTranslatorHelper
    {
        public static System.Windows.Media.Color ConvertGDIColor2WPF(System.Drawing.Color gdiColor)
        {
            return System.Windows.Media.Color.FromArgb(gdiColor.A, gdiColor.R, gdiColor.G, gdiColor.B);
        }

        public static System.Drawing.Color ConvertWPFColor2GDI(System.Windows.Media.Color wpfColor)
        {
            return System.Drawing.Color.FromArgb(wpfColor.A, wpfColor.R, wpfColor.G, wpfColor.B);
        }

        /// <summary>
        /// The GDI+ color is built with FromArgb and so carries no name, which makes ToHtml return
        /// "#RRGGBB" hex with the alpha channel dropped.
        /// </summary>
        public static string ConvertWPFColor2HTML(System.Windows.Media.Color wpfColor)
        {
            var gdiColor = ConvertWPFColor2GDI(wpfColor);
            return System.Drawing.ColorTranslator.ToHtml(gdiColor);
        }

        public static System.Windows.Media.Color ConvertHTMLColor2WPF(string htmlColor)
        {
            var gdiColor = System.Drawing.ColorTranslator.FromHtml(htmlColor);
            return ConvertGDIColor2WPF(gdiColor);
        }


    }
}
