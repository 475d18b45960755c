/*
 * A plugin that softens an image's edges by drawing an elliptical radial gradient over it, running
 * from a transparent middle to an inner and an outer tint. Its settings are two HTML color strings
 * that carry alpha and a distance value; the setup GUI fills these in, and GetPropertyNames2Store
 * lists them by name for the base class. ProcessImageWPF clamps the distance, scales both alphas
 * by an intensity percentage and draws onto the drawing context it is given, which it then
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Melralor.Public.GraphicProcessing;
using Melralor.Public.Common;

using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Windows;

namespace RadialSoftenLib
{
    /// <summary>
    /// Plugin that performs radial image soft edge on image.
    /// </summary>
    public class RadialSoftenWPF : ImageProcessorBase
    {
        /// <summary>
        /// Movement of color2 position - center of radial filling moves closer to image canter 
        /// when positive, and to edge of image when negative.
        /// </summary>
        public double MiddleColorDist
        {
            get;
            set;
        }
        public string OuterHTMLColor
        {
            get;
            set;
        }
        public string InnerHTMLColor
        {
            get;
            set;
        }

        protected override void GetPropertyNames2Store(List<string> namesCollection)
        {
            base.GetPropertyNames2Store(namesCollection);

            namesCollection.Add("MiddleColorDist");
            namesCollection.Add("OuterHTMLColor");
            namesCollection.Add("InnerHTMLColor");
           }

        #region implementation of IPlugin
        public override ProcessorTypeEnum ProcessorType
        {
            get { return ProcessorTypeEnum.NativeWPFDrawing; }
        }

        public override DrawingContext ProcessImageWPF(DrawingContext drawingContext, BitmapSource originalImage, int currentWidthPix, int currentHeightPix,
            double externalIntensityParam, Melralor.Public.Common.IProgressable iProgressable)
        {
            Brush brush = null;

            // Clamps the distance into (0, 100] and writes it back to the property, so the inner
            // stop offset 1 - dist/200 stays between 0.5 and just under 1; for example, 50 gives
            // 0.75.
            if (MiddleColorDist <= 0)
                MiddleColorDist = 0.001;
            if (MiddleColorDist > 100)
                MiddleColorDist = 100;


            Color outerColor = ColorTranslatorHelper.ConvertHTMLColor2WPF(OuterHTMLColor);
            Color innerColor = ColorTranslatorHelper.ConvertHTMLColor2WPF(InnerHTMLColor);
            // The middle stop is fully transparent, so the image shows through unchanged from the
            // center out to offset 0.2.
            Color middleColor = Color.FromArgb(0, 0xff, 0xff, 0xff);

            // externalIntensityParam acts as a percentage of each color's own alpha, and the int
            // cast truncates; for example, alpha 229 at intensity 50 gives 114.5 and then 114.
            outerColor.A = (byte)(int)(outerColor.A * externalIntensityParam / 100.0);
            innerColor.A = (byte)(int)(innerColor.A * externalIntensityParam / 100.0);

            GradientStopCollection gradientStops = new GradientStopCollection();
            // The outer color sits at the rim (offset 1), the inner color sits at 1 - dist/200 and
            // the transparent middle at 0.2, so a larger distance moves the inner color toward the
            // center.
            gradientStops.Add(new GradientStop(outerColor, 1));
            gradientStops.Add(new GradientStop(innerColor, 1 - (MiddleColorDist / 200.0)));
            gradientStops.Add(new GradientStop(middleColor, 0.2));
            brush = new RadialGradientBrush(gradientStops);


            // With radii of width/√2 and height/√2 around the image center, each corner lies
            // exactly on the ellipse, because (1/√2)² + (1/√2)² = 1; the outer color therefore
            // lands on the corners. The pen has zero thickness, so no outline is drawn.
            drawingContext.DrawEllipse(brush, new Pen(new SolidColorBrush(), 0.0), new System.Windows.Point(currentWidthPix / 2.0, currentHeightPix / 2.0),
                               currentWidthPix / Math.Sqrt(2), currentHeightPix / Math.Sqrt(2));

            return drawingContext;
        }

        public override string GetGUIDString()
        {
            return "{22c144b4-1551-47c4-a522-af3f82852a88}";
        }

        public override string HumanReadableName
        {
            get { return "Radial soften image "; }
        }

        public override string HumanReadableShortDescr
        {
            get { return "Softens image near image edges"; }
        }

        protected override string GetEmbeddedResourcePictogramPath()
        {
            return "RadialSoften.Pictogram.radialSoftenLogo.jpg";
        }

        public override IPluginDefinitionGUI GetPluginSetupGUI()
        {
            return new RadialSoftenWPFGUI();
        }

        protected override Assembly GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }
        #endregion
    }
}
