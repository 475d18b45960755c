/*
 * Base for image-processing plugins, supplying defaults for IImageProcessor and IDataErrorInfo
 * plus change-notifying state for external intensity, blend mode and processing state. Subclasses
 * must provide a processor type and a GUID string. They must also override whichever ProcessImage
 * variant they support, since all three base versions throw NotImplementedException. The intensity
 * and blend settings are listed for storage in GetPropertyNames2Store and copied to new instances
 * in HandleNoEditableGenericProps, so a setting added to one list should be added to the other.
 */
using System;
using System.Collections.Generic;
using Melralor.Public.Common;
using System.Linq;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Melralor.Public.GraphicProcessing
{
    public abstract class ImageProcessorBase : PluginBase, IImageProcessor
    {
        /// <summary>
        /// Starts false, so external intensity is enabled by default.
        /// </summary>
        bool externalIntensityDisabled;

        #region public/protected props

        public abstract ProcessorTypeEnum ProcessorType { get; }

        public abstract string GetGUIDString();

        #endregion

        #region Implement IPlugin

        /// <summary>
        /// Default accepts every input with no message; subclasses can override to report a message
        /// and return false.
        /// </summary>
        public override bool IsInputValid(out string errorMessage)
        {
            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Names are matched to properties as strings, so they must follow property renames;
        /// entries are appended to whatever the list already holds.
        /// </summary>
        protected override void GetPropertyNames2Store(List<string> namesCollection)
        {
            namesCollection.Add("ExternalIntensityDisabled");
            namesCollection.Add("ExternalIntensityPerc");
            namesCollection.Add("BlendMode");
        }

        #endregion

        #region Handle Custom transferable from/to symmetric
        /// <summary>
        /// Every Custom member which is being transferred to Destination forth and back, 
        /// should be handled here also i.e.it should be "symmetrically transferable"
        /// </summary>
        protected override void HandleNoEditableGenericProps(IPlugin newInstance)
        {
            base.HandleNoEditableGenericProps(newInstance);
            // The base copy always runs first; the three processor settings are copied only when
            // the target is also an image processor.
            if (newInstance is IImageProcessor)
            {
                IImageProcessor iimgPocessor = newInstance as IImageProcessor;
                iimgPocessor.ExternalIntensityDisabled = this.ExternalIntensityDisabled;
                iimgPocessor.ExternalIntensityPerc = this.ExternalIntensityPerc;
                iimgPocessor.BlendMode = this.BlendMode;
            }
        }

        #endregion

        #region Implement IImageProcessor
        /// <summary>
        /// Throws unless overridden, so callers must use only the variant that a given processor
        /// implements.
        /// </summary>
        public virtual System.Windows.Media.DrawingContext ProcessImageWPF(
            System.Windows.Media.DrawingContext drawingContext,
            System.Windows.Media.Imaging.BitmapSource originalImage,
            int currentWidthPix,
            int currentHeightPix, //supplied dimensions, SHOULD BE same as OriginalImage
            double externalIntensityParam,
            IProgressable iProgressable)
        {
            throw new NotImplementedException();
        }

        public virtual void ProcessImageWPF(ref System.Windows.Media.Imaging.WriteableBitmap writeableBitmap,
            IProgressable iProgressable, IStopable iStopable)
        {
            throw new NotImplementedException();
        }

        public virtual void ProcessImageGDI(ref System.Drawing.Bitmap gdiBitmap,
            IProgressable iProgressable, IStopable iStopable)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Implement IImageProcessor

        /// <summary>
        /// True by default; being virtual, a subclass may override it to return false.
        /// </summary>
        public virtual bool SupportsExternalIntensity { get { return true; } }

        public virtual bool ExternalIntensityDisabled
        {
            get
            {
                return externalIntensityDisabled;
            }
            set
            {
                if (externalIntensityDisabled != value)
                {
                    externalIntensityDisabled = value;
                    OnPropertyChanged("ExternalIntensityDisabled");
                }
            }
        }

        /// <summary>
        /// Plain property with no change notification.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Public field beside the property; writing it directly bypasses the BlendMode
        /// notification.
        /// </summary>
        public BlendMode blendMode;
        public BlendMode BlendMode
        {
            get
            {
                return blendMode;
            }
            set
            {
                if (blendMode != value)
                {
                    blendMode = value;
                    OnPropertyChanged("BlendMode");
                }
            }
        }

        /// <summary>
        /// Starts at 100. The setter notifies only when the new value differs by exact double
        /// comparison.
        /// </summary>
        double externalIntensityPerc = 100;
        public virtual double ExternalIntensityPerc
        {
            get
            {
                return externalIntensityPerc;
            }
            set
            {
                if (externalIntensityPerc != value)
                {
                    externalIntensityPerc = value;
                    OnPropertyChanged("ExternalIntensityPerc");
                }
            }
        }

        #endregion

        #region Implement IDataErrorInfo

        /// <summary>
        /// Always null, so no object-level error is reported; the indexer likewise returns null for
        /// every property unless overridden.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public virtual string this[string property]
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ProcessingStateEnum

        /// <summary>
        /// Public field; assigning it directly skips the ProcessingState notification.
        /// </summary>
        public ProcessingStateEnum processingState;
        public ProcessingStateEnum ProcessingState
        {
            get
            {
                return processingState;
            }
            set
            {
                if (value != processingState)
                {
                    processingState = value;
                    OnPropertyChanged("ProcessingState");
                }
            }
        }

        #endregion
    }
}
