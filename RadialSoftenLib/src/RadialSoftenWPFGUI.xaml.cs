/*
 * WPF setup panel for the radial soften plugin. Two swatch borders hold the outer and inner
 * colors, two sliders set their opacity in percent, and a third slider sets the middle distance.
 * GetDefinedPlugin packs each swatch color and its opacity into a hex string on a new
 * RadialSoftenWPF, and InitializeGUIFromPluginData splits those strings back into swatch and
 * slider values. Each color pick, slider move or reset calls FireParametersChangedEvent from the
 * base class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Melralor.Public.Common;

using System.Windows.Forms;
using System.Drawing;


namespace RadialSoftenLib
{
    /// <summary>
    /// Interaction logic for RadialSoftenWPFGUI.xaml
    /// </summary>
    public partial class RadialSoftenWPFGUI : GraphicsFilterGUIBase, IPluginDefinitionGUI
    {
        public RadialSoftenWPFGUI()
        {
            InitializeComponent();
            // The named controls exist only after InitializeComponent, so the defaults must be set
            // after it.
            Reset2Defaults();
        }

        public IPlugin GetDefinedPlugin()
        {
            var outer = GetHtmlColor(this.outerColorSampler, this.sliderOuterColorOpacity);
            var inner = GetHtmlColor(this.innerColorSampler, this.sliderInnerColorOpacity);
            RadialSoftenWPF ret = new RadialSoftenWPF();
            ret.OuterHTMLColor = outer;
            ret.InnerHTMLColor = inner;
            // The slider value is passed unchanged; RadialSoftenWPF clamps it into (0, 100] when
            // it processes the image.
            ret.MiddleColorDist = sliderColor1ToColor2Ratio.Value;

            return ret;
        }

        public override bool SupportsPreview
        {
            get { return true; }
        }

        public void InitializeGUIFromPluginData(IPlugin iPlugin)
        {
#pragma warning disable 618
            // The cast throws InvalidCastException for any other plugin type.
            RadialSoftenWPF radialSoften = (RadialSoftenWPF)iPlugin;

            var colorOuter = ColorTranslatorHelper.ConvertHTMLColor2WPF(radialSoften.OuterHTMLColor);
            var colorInner = ColorTranslatorHelper.ConvertHTMLColor2WPF(radialSoften.InnerHTMLColor);

            // The swatch shows only the opaque RGB value, and the alpha is held by the opacity
            // slider.
            outerColorSampler.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(colorOuter.R, colorOuter.G, colorOuter.B));
            // Alpha is mapped back to a percentage; for example, the default outer alpha of 229
            // gives about 89.8, not the 90 it was created from.
            sliderOuterColorOpacity.Value = colorOuter.A / 255.0 * 100.0;

            innerColorSampler.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(colorInner.R, colorInner.G, colorInner.B));
            sliderInnerColorOpacity.Value = colorInner.A / 255.0 * 100.0;

            sliderColor1ToColor2Ratio.Value = radialSoften.MiddleColorDist;
#pragma warning restore 618
        }

        public System.Windows.Controls.Control GetDefinitionGUI()
        {
            return this;
        }

        void Reset2Defaults()
        {
            // The defaults are gray 170,170,170 for both colors, 90% outer opacity, 25% inner
            // opacity and a distance of 50.
            sliderColor1ToColor2Ratio.Value = 50;
            System.Windows.Media.Color colorOuter = System.Windows.Media.Color.FromRgb(170, 170, 170);
            System.Windows.Media.Color colorInner = System.Windows.Media.Color.FromRgb(170, 170, 170);
            outerColorSampler.Background = new SolidColorBrush(colorOuter);
            sliderOuterColorOpacity.Value = 90;

            innerColorSampler.Background = new SolidColorBrush(colorInner);
            sliderInnerColorOpacity.Value = 25;
        }

        /// <summary>
        /// Gets html color.
        /// </summary>
        /// <param name="colorSamplerRect">Colored rounded rectangle (WPF).</param>
        /// <param name="opacitySlider">Opacity slider</param>
        string GetHtmlColor(Border colorSamplerRect, Slider opacitySlider)
        {
            System.Windows.Media.Color currentColor = System.Windows.Media.Color.FromRgb(0, 0, 0);

            SolidColorBrush brush = colorSamplerRect.Background as SolidColorBrush;
            // A background that is not a SolidColorBrush, null included, is treated as white.
            if (brush == null)
            {
                currentColor = System.Windows.Media.Color.FromRgb(255, 255, 255);
            }
            else
            {
                currentColor = brush.Color;
            }

            string htmlColor = ColorTranslatorHelper.ConvertWPFColor2HTML(currentColor);

            // Percent is scaled to 0..255 with truncation; for example, 90 gives 229.5, then 229,
            // and 25 gives 63.75, then 63.
            int opacity = (int)((opacitySlider.Value / 100.0) * 255.0);
            // Base-16 conversion gives lowercase hex without padding; for example, 229 gives "e5"
            // and 63 gives "3f".
            string colorOpacity = Convert.ToString((byte)opacity, 16);

            // The alpha hex goes in front of the RGB hex from ToHtml; for example, the default
            // outer color becomes "#e5AAAAAA".
            return @"#" + colorOpacity + htmlColor.TrimStart('#');
        }

        System.Windows.Media.Brush GetNewColor(Border currentColorSampler)
        {
            ColorDialog colorDialog = new ColorDialog();
            // The dialog opens preset to the swatch's current color when the swatch holds a solid
            // brush.
            if (currentColorSampler.Background is SolidColorBrush)
            {
                colorDialog.Color = ColorTranslatorHelper.ConvertWPFColor2GDI(((SolidColorBrush)(currentColorSampler.Background)).Color);
            }

            if (colorDialog.ShowDialog() == DialogResult.OK)
                return new SolidColorBrush(ColorTranslatorHelper.ConvertGDIColor2WPF(colorDialog.Color));
            // Null means the dialog was cancelled, and the click handlers then leave the swatch
            // unchanged and fire no event.
            return null;
        }

        private void btnPickOuterColor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Brush newBrush = GetNewColor(outerColorSampler);
            if (newBrush == null)
                return;
            outerColorSampler.Background = newBrush;

            // The event is raised only after a new color has been applied.
            FireParametersChangedEvent();
        }

        private void btnPickInnerColor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Brush newBrush = GetNewColor(innerColorSampler);
            if (newBrush == null)
                return;
            innerColorSampler.Background = newBrush;

            FireParametersChangedEvent();
        }

        private void sliderOuterColorOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            FireParametersChangedEvent();
        }

        private void sliderInnerColorOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            FireParametersChangedEvent();
        }

        private void sliderColor1ToColor2Ratio_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            FireParametersChangedEvent();
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            Reset2Defaults();
            // The reset sets the slider values first, and the explicit event afterwards covers the
            // swatch colors, which have no change handler of their own.
            FireParametersChangedEvent();
        }
    }
}
