/*
 * A plugin's setup control: loads a plugin's data, returns the plugin as defined, and reports
 * whether preview is supported.
 */
using System.Windows.Controls;

namespace Melralor.Public.Common
{
    public interface IPluginDefinitionGUI
    {
        void InitializeGUIFromPluginData(IPlugin plugin);

        IPlugin GetDefinedPlugin();

        Control GetDefinitionGUI();

        bool SupportsPreview { get; }
    }
}
