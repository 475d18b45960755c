using System.Xml.Serialization;

namespace Melralor.Public.Settings {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://melralor.com/Settings.xsd")]
    public class SlideshowSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool automaticImageProcessField;
        
        private bool automaticImageProcessFieldSpecified;
        
        private bool showImageZoomContextField;
        
        private bool showImageZoomContextFieldSpecified;
        
        private bool fitImageUponChangeField;
        
        private bool fitImageUponChangeFieldSpecified;
        
        private int slideShowIntervalField;
        
        private bool slideShowIntervalFieldSpecified;
        
        private ParamNameAndValue[] layoutSettingsField;
        
        private bool showImageEXIFDataField;
        
        private bool showZoomRatioField;
        private bool showZoomRatioFieldSpecified;

        private bool showCommentIfAvailField;
        private bool showCommentIfAvailFieldSpecified;

        private bool showGeolocationField;
        private bool showGeolocationFieldSpecified;

        private bool downsizeIfTooBigField;
        private bool downsizeIfTooBigFieldSpecified;

        private int maxMpx2DisplayField;
        private bool maxMpx2DisplayFieldSpecified;

        private int jumpSizeField;
        private bool jumpSizeFieldSpecified;

        [System.Xml.Serialization.XmlAttribute()]
        public int maxMpx2Display
        {
            get { return this.maxMpx2DisplayField; }
            set { this.maxMpx2DisplayField = value;
            RaisePropertyChanged("maxMpx2Display");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool maxMpx2DisplaySpecified
        {
            get { return this.maxMpx2DisplayFieldSpecified; }
            set { this.maxMpx2DisplayFieldSpecified = value;
            RaisePropertyChanged("maxMpx2DisplaySpecified");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int jumpSize
        {
            get { return this.jumpSizeField; }
            set { this.jumpSizeField = value;
            RaisePropertyChanged("jumpSize");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool jumpSizeSpecified
        {
            get { return this.jumpSizeFieldSpecified; }
            set {this.jumpSizeFieldSpecified = value;
            RaisePropertyChanged("jumpSizeSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool downsizeIfTooBig
        {
            get { return this.downsizeIfTooBigField; }
            set { this.downsizeIfTooBigField = value;
            RaisePropertyChanged("downsizeIfTooBig");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool downsizeIfTooBigSpecified
        {
            get { return this.downsizeIfTooBigFieldSpecified; }
            set { this.downsizeIfTooBigFieldSpecified = value;
            RaisePropertyChanged("downsizeIfTooBigSpecified");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool showZoomRatioSpecified
        {
            get { return this.showZoomRatioFieldSpecified; }
            set { this.showZoomRatioFieldSpecified = value;
            RaisePropertyChanged("showZoomRatioSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool showZoomRatio
        {
            get {
                return this.showZoomRatioField;
            }
            set {
                this.showZoomRatioField = value;
                RaisePropertyChanged("showZoomRatio");
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool showCommentIfAvail {
            get { return this.showCommentIfAvailField; }
            set { this.showCommentIfAvailField = value;
            RaisePropertyChanged("showCommentIfAvail");}
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool showCommentIfAvailSpecified {
            get { return this.showCommentIfAvailFieldSpecified; }
            set { this.showCommentIfAvailFieldSpecified = value;
            RaisePropertyChanged("showCommentIfAvailSpecified");}
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool showGeolocation
        {
            get { return this.showGeolocationField; }
            set { this.showGeolocationField = value;
            RaisePropertyChanged("showGeolocation");
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool showGeolocationSpecified
        {
            get { return this.showGeolocationFieldSpecified; }
            set { this.showGeolocationFieldSpecified = value;
            RaisePropertyChanged("showGeolocationSpecified");
            }
        }


        [System.Xml.Serialization.XmlAttribute()]
        public bool showImageEXIFData
        {
            get
            {
                return this.showImageEXIFDataField;
            }
            set
            {
                this.showImageEXIFDataField = value;
                RaisePropertyChanged("showImageEXIFData");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("LayoutAtomSettings", IsNullable=false)]
        public ParamNameAndValue[] LayoutSettings
        {
            get
            {
                return this.layoutSettingsField;
            }
            set
            {
                this.layoutSettingsField = value;
                RaisePropertyChanged("LayoutSettings");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool automaticImageProcess
        {
            get
            {
                return this.automaticImageProcessField;
            }
            set
            {
                this.automaticImageProcessField = value;
                RaisePropertyChanged("automaticImageProcess");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool automaticImageProcessSpecified
        {
            get
            {
                return this.automaticImageProcessFieldSpecified;
            }
            set
            {
                this.automaticImageProcessFieldSpecified = value;
                RaisePropertyChanged("automaticImageProcessSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showImageZoomContext
        {
            get
            {
                return this.showImageZoomContextField;
            }
            set
            {
                this.showImageZoomContextField = value;
                RaisePropertyChanged("showImageZoomContext");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showImageZoomContextSpecified
        {
            get
            {
                return this.showImageZoomContextFieldSpecified;
            }
            set
            {
                this.showImageZoomContextFieldSpecified = value;
                RaisePropertyChanged("showImageZoomContextSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool fitImageUponChange
        {
            get
            {
                return this.fitImageUponChangeField;
            }
            set
            {
                this.fitImageUponChangeField = value;
                RaisePropertyChanged("fitImageUponChange");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fitImageUponChangeSpecified
        {
            get
            {
                return this.fitImageUponChangeFieldSpecified;
            }
            set
            {
                this.fitImageUponChangeFieldSpecified = value;
                RaisePropertyChanged("fitImageUponChangeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int slideShowInterval
        {
            get
            {
                return this.slideShowIntervalField;
            }
            set
            {
                this.slideShowIntervalField = value;
                RaisePropertyChanged("slideShowInterval");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool slideShowIntervalSpecified
        {
            get
            {
                return this.slideShowIntervalFieldSpecified;
            }
            set
            {
                this.slideShowIntervalFieldSpecified = value;
                RaisePropertyChanged("slideShowIntervalSpecified");
            }
        }

        #region "NotifyPropertyChanged"

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) { 
            System.ComponentModel.PropertyChangedEventHandler eCopy = PropertyChanged; 
            if ((eCopy != null)) { 
                eCopy(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName)); 
            } 
        }

        #endregion
    }
}
