using System;
using System.Xml.Serialization;
namespace Melralor.Public.Settings
{
[Serializable()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://settings-schema.example/Settings.xsd")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
public class ParamNameAndValue : object, System.ComponentModel.INotifyPropertyChanged
{
    private string paramNameField;
    private string paramValueField;
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string paramName
    {
        get
        {
            return this.paramNameField;
        }
        set
        {
            this.paramNameField = value;
            this.RaisePropertyChanged("paramName");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string paramValue
    {
        get
        {
            return this.paramValueField;
        }
        set
        {
            this.paramValueField = value;
            this.RaisePropertyChanged("paramValue");
        }
    }
    [field: NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://settings-schema.example/Settings.xsd")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class CustomColumnDef : object, System.ComponentModel.INotifyPropertyChanged
{
    private string columnPathField;
    private int widthField;
    private bool widthFieldSpecified;
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string columnPath
    {
        get
        {
            return this.columnPathField;
        }
        set
        {
            this.columnPathField = value;
            this.RaisePropertyChanged("columnPath");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int width
    {
        get
        {
            return this.widthField;
        }
        set
        {
            this.widthField = value;
            this.RaisePropertyChanged("width");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool widthSpecified
    {
        get
        {
            return this.widthFieldSpecified;
        }
        set
        {
            this.widthFieldSpecified = value;
            this.RaisePropertyChanged("widthSpecified");
        }
    }
    [field: NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[Serializable()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://settings-schema.example/Settings.xsd")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class VirtualSubContainers : object, System.ComponentModel.INotifyPropertyChanged
{
    private ContainerSettings[] containerSettingsField;
    [System.Xml.Serialization.XmlElementAttribute("ContainerSettings")]
    public ContainerSettings[] ContainerSettings
    {
        get
        {
            return this.containerSettingsField;
        }
        set
        {
            this.containerSettingsField = value;
            this.RaisePropertyChanged("ContainerSettings");
        }
    }
    [field: NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[Serializable()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://settings-schema.example/Settings.xsd")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
public class MetadataEditorSettings : object, System.ComponentModel.INotifyPropertyChanged
{
    private string authorEditModeField;
    private string commentEditModeField;
    private string subjectEditModeField;
    private string tagsEditModeField;
    private string titleEditModeField;
    private string authorField;
    private string commentField;
    private string subjectField;
    private string tagsField;
    private string titleField;
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string authorEditMode
    {
        get
        {
            return this.authorEditModeField;
        }
        set
        {
            this.authorEditModeField = value;
            this.RaisePropertyChanged("authorEditMode");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string commentEditMode
    {
        get
        {
            return this.commentEditModeField;
        }
        set
        {
            this.commentEditModeField = value;
            this.RaisePropertyChanged("commentEditMode");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string subjectEditMode
    {
        get
        {
            return this.subjectEditModeField;
        }
        set
        {
            this.subjectEditModeField = value;
            this.RaisePropertyChanged("subjectEditMode");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string tagsEditMode
    {
        get
        {
            return this.tagsEditModeField;
        }
        set
        {
            this.tagsEditModeField = value;
            this.RaisePropertyChanged("tagsEditMode");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string titleEditMode
    {
        get
        {
            return this.titleEditModeField;
        }
        set
        {
            this.titleEditModeField = value;
            this.RaisePropertyChanged("titleEditMode");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string author
    {
        get
        {
            return this.authorField;
        }
        set
        {
            this.authorField = value;
            this.RaisePropertyChanged("author");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string comment
    {
        get
        {
            return this.commentField;
        }
        set
        {
            this.commentField = value;
            this.RaisePropertyChanged("comment");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string subject
    {
        get
        {
            return this.subjectField;
        }
        set
        {
            this.subjectField = value;
            this.RaisePropertyChanged("subject");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string tags
    {
        get
        {
            return this.tagsField;
        }
        set
        {
            this.tagsField = value;
            this.RaisePropertyChanged("tags");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string title
    {
        get
        {
            return this.titleField;
        }
        set
        {
            this.titleField = value;
            this.RaisePropertyChanged("title");
        }
    }
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[Serializable()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://settings-schema.example/Settings.xsd")]
public class DataSourceSettings : object, System.ComponentModel.INotifyPropertyChanged
{
    private bool isDefaultField;
    private ParamNameAndValue[] dataSrcParamsField;
    private string dataSourceTypeField;
    [System.Xml.Serialization.XmlElementAttribute("DataSrcParams")]
    public ParamNameAndValue[] DataSrcParams
    {
        get
        {
            return this.dataSrcParamsField;
        }
        set
        {
            this.dataSrcParamsField = value;
            this.RaisePropertyChanged("DataSrcParams");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string dataSourceType
    {
        get
        {
            return this.dataSourceTypeField;
        }
        set
        {
            this.dataSourceTypeField = value;
            this.RaisePropertyChanged("dataSourceType");
        }
    }
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://settings-schema.example/Settings.xsd")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class FavoriteLocationSettings : object, System.ComponentModel.INotifyPropertyChanged
{
    private DataSourceSettings dSSettingsField;
    private string relativeURIField;
    private string nameField;
    public DataSourceSettings DSSettings
    {
        get
        {
            return this.dSSettingsField;
        }
        set
        {
            this.dSSettingsField = value;
            this.RaisePropertyChanged("DSSettings");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string relativeURI
    {
        get
        {
            return this.relativeURIField;
        }
        set
        {
            this.relativeURIField = value;
            this.RaisePropertyChanged("relativeURI");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
            this.RaisePropertyChanged("name");
        }
    }
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[Serializable()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://settings-schema.example/Settings.xsd")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://settings-schema.example/Settings.xsd", IsNullable = false)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class MasterSettings : object, System.ComponentModel.INotifyPropertyChanged
{
    private DataSourceSettings[] dataSourcesField;
    private FavoriteLocationSettings[] favoriteLocationsField;
    private ImgProcessingSettings imgProcessingSettingsField;
    private ContainerSettings containerDefaultsField;
    private string editorPathField;
    private string versionField;
    private bool showNonImageFilesField;
    private bool showNonImageFilesFieldSpecified;
    private bool showHiddenFilesField;
    private bool showHiddenFilesFieldSpecified;
    private bool useEXIFRotationField;
    private bool useEXIFRotationFieldSpecified;
    private MetadataEditorSettings metadataEditorSettingsField;
    private ParamNameAndValue[] cameraMultipliersField;
    private bool storeTechFilesInGlobalRepField;
    private bool storeTechFilesInGlobalRepFieldSpecified;
    private int jPEGQualityLevelField;
    private bool jPEGQualityLevelFieldSpecified;
    private bool perfHintRunField;
    private bool perfHintRunFieldSpecified;
    private bool licenceAcceptedTRIALField;
    private bool licenceAcceptedTRIALFieldSpecified;
    private bool licenceAcceptedFULLField;
    private bool licenceAcceptedFULLFieldSpecified;
    private ParamNameAndValue[] layoutSettingsField;
    private SlideshowSettings slideshowSettingsField;
    private bool activatedTRIALField;
    private bool activatedTRIALFieldSpecified;
    public SlideshowSettings SlideshowSettings
    {
        get
        {
            return this.slideshowSettingsField;
        }
        set
        {
            this.slideshowSettingsField = value;
            this.RaisePropertyChanged("SlideshowSettings");
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
    public FavoriteLocationSettings[] FavoriteLocations
    {
        get
        {
            return this.favoriteLocationsField;
        }
        set
        {
            this.favoriteLocationsField = value;
            this.RaisePropertyChanged("FavoriteLocations");
        }
    }
    [System.Xml.Serialization.XmlArrayItemAttribute("LayoutAtomSettings", IsNullable = false)]
    public ParamNameAndValue[] LayoutSettings
    {
        get
        {
            return this.layoutSettingsField;
        }
        set
        {
            this.layoutSettingsField = value;
            this.RaisePropertyChanged("LayoutSettings");
        }
    }
    public int JPEGQualityLevel
    {
        get
        {
            return this.jPEGQualityLevelField;
        }
        set
        {
            this.jPEGQualityLevelField = value;
            this.RaisePropertyChanged("JPEGQualityLevel");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool JPEGQualityLevelSpecified
    {
        get
        {
            return this.jPEGQualityLevelFieldSpecified;
        }
        set
        {
            this.jPEGQualityLevelFieldSpecified = value;
            this.RaisePropertyChanged("JPEGQualityLevelSpecified");
        }
    }
    [System.Xml.Serialization.XmlArrayItemAttribute("CameraModelData", IsNullable = false)]
    public ParamNameAndValue[] CameraMultipliers
    {
        get
        {
            return this.cameraMultipliersField;
        }
        set
        {
            this.cameraMultipliersField = value;
            this.RaisePropertyChanged("CameraMultipliers");
        }
    }
    public MetadataEditorSettings MetadataEditorSettings
    {
        get
        {
            return this.metadataEditorSettingsField;
        }
        set
        {
            this.metadataEditorSettingsField = value;
            this.RaisePropertyChanged("MetadataEditorSettings");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool useEXIFRotation
    {
        get
        {
            return this.useEXIFRotationField;
        }
        set
        {
            this.useEXIFRotationField = value;
            this.RaisePropertyChanged("useEXIFRotation");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool useEXIFRotationSpecified
    {
        get
        {
            return this.useEXIFRotationFieldSpecified;
        }
        set
        {
            this.useEXIFRotationFieldSpecified = value;
            this.RaisePropertyChanged("useEXIFRotationSpecified");
        }
    }
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
    public DataSourceSettings[] DataSources
    {
        get
        {
            return this.dataSourcesField;
        }
        set
        {
            this.dataSourcesField = value;
            this.RaisePropertyChanged("DataSources");
        }
    }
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
    public ContainerSettings ContainerDefaults
    {
        get
        {
            return this.containerDefaultsField;
        }
        set
        {
            this.containerDefaultsField = value;
            this.RaisePropertyChanged("ContainerDefaults");
        }
    }
    public string EditorPath
    {
        get
        {
            return this.editorPathField;
        }
        set
        {
            this.editorPathField = value;
            this.RaisePropertyChanged("EditorPath");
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
    public bool showNonImageFiles
    {
        get
        {
            return this.showNonImageFilesField;
        }
        set
        {
            this.showNonImageFilesField = value;
            this.RaisePropertyChanged("showNonImageFiles");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool showNonImageFilesSpecified
    {
        get
        {
            return this.showNonImageFilesFieldSpecified;
        }
        set
        {
            this.showNonImageFilesFieldSpecified = value;
            this.RaisePropertyChanged("showNonImageFilesSpecified");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool showHiddenFiles
    {
        get
        {
            return this.showHiddenFilesField;
        }
        set
        {
            this.showHiddenFilesField = value;
            this.RaisePropertyChanged("showHiddenFiles");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool showHiddenFilesSpecified
    {
        get
        {
            return this.showHiddenFilesFieldSpecified;
        }
        set
        {
            this.showHiddenFilesFieldSpecified = value;
            this.RaisePropertyChanged("showHiddenFilesSpecified");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool storeTechFilesInGlobalRep
    {
        get
        {
            return this.storeTechFilesInGlobalRepField;
        }
        set
        {
            this.storeTechFilesInGlobalRepField = value;
            this.RaisePropertyChanged("storeTechFilesInGlobalRep");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool storeTechFilesInGlobalRepSpecified
    {
        get
        {
            return this.storeTechFilesInGlobalRepFieldSpecified;
        }
        set
        {
            this.storeTechFilesInGlobalRepFieldSpecified = value;
            this.RaisePropertyChanged("storeTechFilesInGlobalRepSpecified");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool perfHintRun
    {
        get
        {
            return this.perfHintRunField;
        }
        set
        {
            this.perfHintRunField = value;
            this.RaisePropertyChanged("perfHintRun");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool perfHintRunSpecified
    {
        get
        {
            return this.perfHintRunFieldSpecified;
        }
        set
        {
            this.perfHintRunFieldSpecified = value;
            this.RaisePropertyChanged("perfHintRunSpecified");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool licenceAcceptedTRIAL
    {
        get
        {
            return this.licenceAcceptedTRIALField;
        }
        set
        {
            this.licenceAcceptedTRIALField = value;
            this.RaisePropertyChanged("licenceAcceptedTRIAL");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool licenceAcceptedTRIALSpecified
    {
        get
        {
            return this.licenceAcceptedTRIALFieldSpecified;
        }
        set
        {
            this.licenceAcceptedTRIALFieldSpecified = value;
            this.RaisePropertyChanged("licenceAcceptedTRIALSpecified");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool licenceAcceptedFULL
    {
        get
        {
            return this.licenceAcceptedFULLField;
        }
        set
        {
            this.licenceAcceptedFULLField = value;
            this.RaisePropertyChanged("licenceAcceptedFULL");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool licenceAcceptedFULLSpecified
    {
        get
        {
            return this.licenceAcceptedFULLFieldSpecified;
        }
        set
        {
            this.licenceAcceptedFULLFieldSpecified = value;
            this.RaisePropertyChanged("licenceAcceptedFULLSpecified");
        }
    }
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool activatedTRIAL
    {
        get
        {
            return this.activatedTRIALField;
        }
        set
        {
            this.activatedTRIALField = value;
            this.RaisePropertyChanged("activatedTRIAL");
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool activatedTRIALSpecified
    {
        get
        {
            return this.activatedTRIALFieldSpecified;
        }
        set
        {
            this.activatedTRIALFieldSpecified = value;
            this.RaisePropertyChanged("activatedTRIALSpecified");
        }
    }
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected void RaisePropertyChanged(string propertyName)
    {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null))
        {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
}
