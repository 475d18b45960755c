using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Melralor.Public.Settings
{
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://melralor.com/Settings.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://melralor.com/Settings.xsd", IsNullable = false)]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class ContainerCollectionSettings : INotifyPropertyChanged
    {
        private ContainerSettings[] containersSettingsField;

        [XmlElement("ContainersSettings")]
        public ContainerSettings[] ContainersSettings
        {
            get
            {
                return this.containersSettingsField;
            }
            set
            {
                this.containersSettingsField = value;
                this.RaisePropertyChanged("ContainersSettings");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://melralor.com/Settings.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://melralor.com/Settings.xsd", IsNullable = false)]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class ImageProcTaskSettings : INotifyPropertyChanged
    {
        private ImgProcessingSettings imgProcessingSettingsField;

        private string displayNameField;

        public ImgProcessingSettings ImgProcessingSettings
        {
            get
            {
                return this.imgProcessingSettingsField;
            }
            set
            {
                this.imgProcessingSettingsField = value;
                this.RaisePropertyChanged("ImgProcessingSettings");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
                this.RaisePropertyChanged("displayName");
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://melralor.com/Settings.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://melralor.com/Settings.xsd", IsNullable = false)]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class ContainerSettings : INotifyPropertyChanged
    {
        private ImgProcessingSettings imgProcessingSettingsField;

        private VirtualSubContainers virtualSubContainersField;

        private CustomColumnDef[] detailsViewColsField;

        private CustomColumnDef[] thumbViewColsField;

        private string versionField;

        private bool disableGlobalFiltersField;

        private bool disableGlobalFiltersFieldSpecified;

        private bool disableLocalFiltersField;

        private bool disableLocalFiltersFieldSpecified;

        private string filterConditionExpressionField;

        private bool filterConditionDeactivatedField;

        private bool filterConditionDeactivatedFieldSpecified;

        private bool isVirtualSearchContainerField;

        private bool isVirtualSearchContainerFieldSpecified;

        private bool isVirtualContainerField;

        private bool isVirtualContainerFieldSpecified;

        private string virtualCntFilesSrcField;

        private bool virtualCntFilesSrcIsParentField;

        private bool virtualCntFilesSrcIsParentFieldSpecified;

        private string virtualCntNameField;

        private string virtualCntDescriptionField;

        private int virtualCntSeqIdField;

        private bool virtualCntSeqIdFieldSpecified;

        private bool virtualCntVolatileField;

        private bool virtualCntVolatileFieldSpecified;

        private bool virtualCntAllowRecursionField;

        private bool virtualCntAllowRecursionFieldSpecified;

        private string sortingPropertyField;

        private string groupingPropertyField;

        private string presentationStyleNameField;

        private string presentationColorSetNameField;

        private bool sortAscendingField;

        private bool sortAscendingFieldSpecified;

        private int thumbnailSizePxField;

        private bool thumbnailSizePxFieldSpecified;

        private int thumbnailMarginPxField;

        private bool thumbnailMarginPxFieldSpecified;

        private bool thumbnailHidePropDescrField;

        private bool thumbnailHidePropDescrFieldSpecified;

        private bool forceTurnOffGUIVirtualizeField;

        private bool forceTurnOffGUIVirtualizeFieldSpecified;

        private bool useCurrDefinedDefaultSettingsField;

        private bool useCurrDefinedDefaultSettingsFieldSpecified;

        public ImgProcessingSettings ImgProcessingSettings
        {
            get
            {
                return this.imgProcessingSettingsField;
            }
            set
            {
                this.imgProcessingSettingsField = value;
                this.RaisePropertyChanged("ImgProcessingSettings");
            }
        }

        public VirtualSubContainers VirtualSubContainers
        {
            get
            {
                return this.virtualSubContainersField;
            }
            set
            {
                this.virtualSubContainersField = value;
                this.RaisePropertyChanged("VirtualSubContainers");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("customColumnDef", IsNullable = false)]
        public CustomColumnDef[] detailsViewCols
        {
            get
            {
                return this.detailsViewColsField;
            }
            set
            {
                this.detailsViewColsField = value;
                this.RaisePropertyChanged("detailsViewCols");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("customColumnDef", IsNullable = false)]
        public CustomColumnDef[] thumbViewCols
        {
            get
            {
                return this.thumbViewColsField;
            }
            set
            {
                this.thumbViewColsField = value;
                this.RaisePropertyChanged("thumbViewCols");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool disableGlobalFilters
        {
            get
            {
                return this.disableGlobalFiltersField;
            }
            set
            {
                this.disableGlobalFiltersField = value;
                this.RaisePropertyChanged("disableGlobalFilters");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool disableGlobalFiltersSpecified
        {
            get
            {
                return this.disableGlobalFiltersFieldSpecified;
            }
            set
            {
                this.disableGlobalFiltersFieldSpecified = value;
                this.RaisePropertyChanged("disableGlobalFiltersSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool disableLocalFilters
        {
            get
            {
                return this.disableLocalFiltersField;
            }
            set
            {
                this.disableLocalFiltersField = value;
                this.RaisePropertyChanged("disableLocalFilters");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool disableLocalFiltersSpecified
        {
            get
            {
                return this.disableLocalFiltersFieldSpecified;
            }
            set
            {
                this.disableLocalFiltersFieldSpecified = value;
                this.RaisePropertyChanged("disableLocalFiltersSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string filterConditionExpression
        {
            get
            {
                return this.filterConditionExpressionField;
            }
            set
            {
                this.filterConditionExpressionField = value;
                this.RaisePropertyChanged("filterConditionExpression");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool filterConditionDeactivated
        {
            get
            {
                return this.filterConditionDeactivatedField;
            }
            set
            {
                this.filterConditionDeactivatedField = value;
                this.RaisePropertyChanged("filterConditionDeactivated");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool filterConditionDeactivatedSpecified
        {
            get
            {
                return this.filterConditionDeactivatedFieldSpecified;
            }
            set
            {
                this.filterConditionDeactivatedFieldSpecified = value;
                this.RaisePropertyChanged("filterConditionDeactivatedSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isVirtualSearchContainer
        {
            get
            {
                return this.isVirtualSearchContainerField;
            }
            set
            {
                this.isVirtualSearchContainerField = value;
                this.RaisePropertyChanged("isVirtualSearchContainer");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isVirtualSearchContainerSpecified
        {
            get
            {
                return this.isVirtualSearchContainerFieldSpecified;
            }
            set
            {
                this.isVirtualSearchContainerFieldSpecified = value;
                this.RaisePropertyChanged("isVirtualSearchContainerSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isVirtualContainer
        {
            get
            {
                return this.isVirtualContainerField;
            }
            set
            {
                this.isVirtualContainerField = value;
                this.RaisePropertyChanged("isVirtualContainer");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isVirtualContainerSpecified
        {
            get
            {
                return this.isVirtualContainerFieldSpecified;
            }
            set
            {
                this.isVirtualContainerFieldSpecified = value;
                this.RaisePropertyChanged("isVirtualContainerSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string virtualCntFilesSrc
        {
            get
            {
                return this.virtualCntFilesSrcField;
            }
            set
            {
                this.virtualCntFilesSrcField = value;
                this.RaisePropertyChanged("virtualCntFilesSrc");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool virtualCntFilesSrcIsParent
        {
            get
            {
                return this.virtualCntFilesSrcIsParentField;
            }
            set
            {
                this.virtualCntFilesSrcIsParentField = value;
                this.RaisePropertyChanged("virtualCntFilesSrcIsParent");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool virtualCntFilesSrcIsParentSpecified
        {
            get
            {
                return this.virtualCntFilesSrcIsParentFieldSpecified;
            }
            set
            {
                this.virtualCntFilesSrcIsParentFieldSpecified = value;
                this.RaisePropertyChanged("virtualCntFilesSrcIsParentSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string virtualCntName
        {
            get
            {
                return this.virtualCntNameField;
            }
            set
            {
                this.virtualCntNameField = value;
                this.RaisePropertyChanged("virtualCntName");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string virtualCntDescription
        {
            get
            {
                return this.virtualCntDescriptionField;
            }
            set
            {
                this.virtualCntDescriptionField = value;
                this.RaisePropertyChanged("virtualCntDescription");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int virtualCntSeqId
        {
            get
            {
                return this.virtualCntSeqIdField;
            }
            set
            {
                this.virtualCntSeqIdField = value;
                this.RaisePropertyChanged("virtualCntSeqId");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool virtualCntSeqIdSpecified
        {
            get
            {
                return this.virtualCntSeqIdFieldSpecified;
            }
            set
            {
                this.virtualCntSeqIdFieldSpecified = value;
                this.RaisePropertyChanged("virtualCntSeqIdSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool virtualCntVolatile
        {
            get
            {
                return this.virtualCntVolatileField;
            }
            set
            {
                this.virtualCntVolatileField = value;
                this.RaisePropertyChanged("virtualCntVolatile");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool virtualCntVolatileSpecified
        {
            get
            {
                return this.virtualCntVolatileFieldSpecified;
            }
            set
            {
                this.virtualCntVolatileFieldSpecified = value;
                this.RaisePropertyChanged("virtualCntVolatileSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool virtualCntAllowRecursion
        {
            get
            {
                return this.virtualCntAllowRecursionField;
            }
            set
            {
                this.virtualCntAllowRecursionField = value;
                this.RaisePropertyChanged("virtualCntAllowRecursion");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool virtualCntAllowRecursionSpecified
        {
            get
            {
                return this.virtualCntAllowRecursionFieldSpecified;
            }
            set
            {
                this.virtualCntAllowRecursionFieldSpecified = value;
                this.RaisePropertyChanged("virtualCntAllowRecursionSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sortingProperty
        {
            get
            {
                return this.sortingPropertyField;
            }
            set
            {
                this.sortingPropertyField = value;
                this.RaisePropertyChanged("sortingProperty");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string groupingProperty
        {
            get
            {
                return this.groupingPropertyField;
            }
            set
            {
                this.groupingPropertyField = value;
                this.RaisePropertyChanged("groupingProperty");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string presentationStyleName
        {
            get
            {
                return this.presentationStyleNameField;
            }
            set
            {
                this.presentationStyleNameField = value;
                this.RaisePropertyChanged("presentationStyleName");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string presentationColorSetName
        {
            get
            {
                return this.presentationColorSetNameField;
            }
            set
            {
                this.presentationColorSetNameField = value;
                this.RaisePropertyChanged("presentationColorSetName");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool sortAscending
        {
            get
            {
                return this.sortAscendingField;
            }
            set
            {
                this.sortAscendingField = value;
                this.RaisePropertyChanged("sortAscending");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sortAscendingSpecified
        {
            get
            {
                return this.sortAscendingFieldSpecified;
            }
            set
            {
                this.sortAscendingFieldSpecified = value;
                this.RaisePropertyChanged("sortAscendingSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int thumbnailSizePx
        {
            get
            {
                return this.thumbnailSizePxField;
            }
            set
            {
                this.thumbnailSizePxField = value;
                this.RaisePropertyChanged("thumbnailSizePx");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool thumbnailSizePxSpecified
        {
            get
            {
                return this.thumbnailSizePxFieldSpecified;
            }
            set
            {
                this.thumbnailSizePxFieldSpecified = value;
                this.RaisePropertyChanged("thumbnailSizePxSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int thumbnailMarginPx
        {
            get
            {
                return this.thumbnailMarginPxField;
            }
            set
            {
                this.thumbnailMarginPxField = value;
                this.RaisePropertyChanged("thumbnailMarginPx");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool thumbnailMarginPxSpecified
        {
            get
            {
                return this.thumbnailMarginPxFieldSpecified;
            }
            set
            {
                this.thumbnailMarginPxFieldSpecified = value;
                this.RaisePropertyChanged("thumbnailMarginPxSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool thumbnailHidePropDescr
        {
            get
            {
                return this.thumbnailHidePropDescrField;
            }
            set
            {
                this.thumbnailHidePropDescrField = value;
                this.RaisePropertyChanged("thumbnailHidePropDescr");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool thumbnailHidePropDescrSpecified
        {
            get
            {
                return this.thumbnailHidePropDescrFieldSpecified;
            }
            set
            {
                this.thumbnailHidePropDescrFieldSpecified = value;
                this.RaisePropertyChanged("thumbnailHidePropDescrSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool forceTurnOffGUIVirtualize
        {
            get
            {
                return this.forceTurnOffGUIVirtualizeField;
            }
            set
            {
                this.forceTurnOffGUIVirtualizeField = value;
                this.RaisePropertyChanged("forceTurnOffGUIVirtualize");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forceTurnOffGUIVirtualizeSpecified
        {
            get
            {
                return this.forceTurnOffGUIVirtualizeFieldSpecified;
            }
            set
            {
                this.forceTurnOffGUIVirtualizeFieldSpecified = value;
                this.RaisePropertyChanged("forceTurnOffGUIVirtualizeSpecified");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useCurrDefinedDefaultSettings
        {
            get
            {
                return this.useCurrDefinedDefaultSettingsField;
            }
            set
            {
                this.useCurrDefinedDefaultSettingsField = value;
                this.RaisePropertyChanged("useCurrDefinedDefaultSettings");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useCurrDefinedDefaultSettingsSpecified
        {
            get
            {
                return this.useCurrDefinedDefaultSettingsFieldSpecified;
            }
            set
            {
                this.useCurrDefinedDefaultSettingsFieldSpecified = value;
                this.RaisePropertyChanged("useCurrDefinedDefaultSettingsSpecified");
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://melralor.com/Settings.xsd")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class ImgProcessingSettings : INotifyPropertyChanged
    {
        private FilterSettings[] filterDefinitionsField;

        private bool processImagesField;

        private bool processImagesFieldSpecified;

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public FilterSettings[] FilterDefinitions
        {
            get
            {
                return this.filterDefinitionsField;
            }
            set
            {
                this.filterDefinitionsField = value;
                this.RaisePropertyChanged("FilterDefinitions");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool processImages
        {
            get
            {
                return this.processImagesField;
            }
            set
            {
                this.processImagesField = value;
                this.RaisePropertyChanged("processImages");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool processImagesSpecified
        {
            get
            {
                return this.processImagesFieldSpecified;
            }
            set
            {
                this.processImagesFieldSpecified = value;
                this.RaisePropertyChanged("processImagesSpecified");
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://melralor.com/Settings.xsd")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    public class FilterSettings : INotifyPropertyChanged
    {
        private ParamNameAndValue[] paramNameAndValueField;

        private string filterGUIDNameField;

        private bool disabledField;

        private bool disabledFieldSpecified;

        [XmlElement("ParamNameAndValue")]
        public ParamNameAndValue[] ParamNameAndValue
        {
            get
            {
                return this.paramNameAndValueField;
            }
            set
            {
                this.paramNameAndValueField = value;
                this.RaisePropertyChanged("ParamNameAndValue");
            }
        }

        [XmlAttribute()]
        public string filterGUIDName
        {
            get
            {
                return this.filterGUIDNameField;
            }
            set
            {
                this.filterGUIDNameField = value;
                this.RaisePropertyChanged("filterGUIDName");
            }
        }

        [XmlAttribute()]
        public bool disabled
        {
            get
            {
                return this.disabledField;
            }
            set
            {
                this.disabledField = value;
                this.RaisePropertyChanged("disabled");
            }
        }

        [XmlIgnore()]
        public bool disabledSpecified
        {
            get
            {
                return this.disabledFieldSpecified;
            }
            set
            {
                this.disabledFieldSpecified = value;
                this.RaisePropertyChanged("disabledSpecified");
            }
        }

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
