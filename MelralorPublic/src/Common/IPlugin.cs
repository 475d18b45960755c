using System.ComponentModel;
using Melralor.Public.Common;

namespace Melralor.Public.Common
{
    /// <summary>
    /// 
    /// 
    /// 
    /// 
    /// ugly HACK - ICollectionAware property (and ItemCollection property in class implementing this interface) 
    /// is not to be(!)
    /// set externally from any other class but to be only set by 
    /// observableCollection/dataGrid mechanism ("SortCollection")
    /// 
    /// 
    /// 
    /// 
    /// 
    /// </summary>
    public interface IPlugin : IGUIPresentable, ICollectionAware, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the control pair used to set up or edit this plug-in.
        /// </summary>
        IPluginDefinitionGUI GetPluginSetupGUI();

        bool IsDisabled { get; set; }

        /// <summary>
        /// just for new items yet
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        bool IsInputValid(out string errorMessage);

        //NOTE that only SHALLOW clone is OK for ErrorLogPaneEntry
        //where the fields are immutable
        IPlugin Clone();
    }
}
