#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Melralor.Public.Common;

#endregion

namespace Melralor.Public.GraphicProcessing
{
    /// <summary>
    /// 
    /// Functionality of the IImageProcessor is divided in two parts.
    /// 1. processImage is the functional part of the processor. 
    /// 2. Supporting other functions is the ICollectionAware
    ///     + IGUIPresentable fns for optional support of GUI presenition
    ///     + IPersistable fns for optional support of persistence
    ///     
    /// CONVENTION for writeable property setters
    /// First check if you have to set the value (e.g. Equals). If value change, fire INotifyPropChanged. When realizing this semantics, you have to have an instance of ProgressVariables
    /// 
    /// PROBLEM with this kind of change notification.
    /// Need to have an instance of ProcImgVars.
    /// May happen either all the parameters are in one class (preferred solution). Overriding intra class listeners would get messy.
    /// OR
    /// Multiple instances one for each class. SO that all classes are kept separate from the Variables class. 
    /// Let the variables class change listen on this instance of Variables and propagate back via INotifyPropChanged.
    /// Leads to MessyClutter + is kind of code duplication.
    /// </summary>
    public interface IImageProcessor : IPersistable, IPlugin, IGUIPresentable, ICollectionAware, INotifyPropertyChanged
    {
        /// <summary>
        /// Tells callers which of the ProcessImage overloads this processor expects to be called
        /// through.
        /// </summary>
        ProcessorTypeEnum ProcessorType { get; }

        /// <summary>
        /// When processing with this call, the processor is responsible for decoding and converting the original image and then encoding the result back. If decoding and or encoding
        /// matches the native WPF format the conversion is not carried on.
        /// The resolution (width pixels, height pixels) can be the same as the width pix and height pix of the original image or something different.
        /// The indpendence of resolution and the dimensions of the returned DrawVis is so that that processor can realize usages like downscaling the output before calculating or upscaling it to match the canvas size.
        /// </summary>
        DrawingContext ProcessImageWPF(DrawingContext drawingContext, BitmapSource originalImage, int currentWidthPix, int currentHeightPix, double ExternalIntensityPercParam, IProgressable iProgressable);

        /// <summary>
        /// Modifies the writeableBitmap. Never calls dispatcher.
        /// </summary>
        void ProcessImageWPF(ref WriteableBitmap writeableBitmap, IProgressable iProgressable, IStopable iStopable);

        /// <summary>
        /// Modifies the gdiBitmap. May call dispatcher.
        /// </summary>
        void ProcessImageGDI(ref Bitmap gdiBitmap, IProgressable iProgressable, IStopable iStopable);

        /// <summary>
        /// Only meaningful when SupportsExternalIntensity is true; ExternalIntensityPerc is a
        /// percentage, matching the ExternalIntensityPercParam passed to the DrawingContext
        /// overload.
        /// </summary>
        bool SupportsExternalIntensity { get; }
        /// <summary>
        /// Kept apart from SupportsExternalIntensity so a processor that supports intensity can
        /// still have it switched off.
        /// </summary>
        bool ExternalIntensityDisabled { get; set; }
        double ExternalIntensityPerc { get; set; }

        BlendMode BlendMode { get; set; }

        /// <summary>
        /// Writable so a failed run can leave a message for the caller to show.
        /// </summary>
        string ErrorMessage { get; set; }

    }
}
