/*
 * Provides the shared behaviour of editable plugins: saving selected properties as string
 * key/value pairs, restoring them, cloning, editing in a modal host window and deleting from the
 * list that holds the plugin. Subclasses name the properties to store, supply an assembly and path
 * for an embedded pictogram, and provide the setup GUI. Clone is a store-then-restore round trip
 * into a fresh instance of the same runtime type, and interactive editing works on such a clone.
 * On a confirmed edit, the result replaces the original at the same index of collectingContainer.
 * Exceptions raised while storing or restoring individual properties are caught and added to
 * ErrorList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Melralor.Diagnostics;
using Melralor.Public.Resources;
using Melralor.Public.TypeConversion;
using Melralor.Public.GraphicProcessing;

namespace Melralor.Public.Common
{
    public abstract class PluginBase : ViewModelBase, IEditable, IPlugin, IGUIPresentable, ICollectionAware
    {
        #region fields

        /// <summary>
        /// Not written by the key/value store itself; HandleNoEditableGenericProps copies it onto
        /// the plugin that replaces this one after an edit.
        /// </summary>
        private bool isDisabled;

        /// <summary>
        /// Created on the first read of EditThisItemCommand and reused afterwards.
        /// </summary>
        private RelayCommand<EditPluginHostWndAndOwner> _editThisItemCommand;

        /// <summary>
        /// Backing delegate for ItemBeingCurrentHasBeenChanged, replaced atomically by the custom
        /// add and remove accessors.
        /// </summary>
        private EventHandler _itemBeingCurrentHasBeenChanged;

        /// <summary>
        /// Stays null while no resource stream is found, so every read of PictogramIcon tries to
        /// load it again.
        /// </summary>
        private BitmapImage pictogramIcon;

        /// <summary>
        /// Created on the first read of ErrorList.
        /// </summary>
        private IList<Error> errorList;

        private bool isSelectedAsCurrentItem;

        private RelayCommand<string> _deleteThisItemCommand;

        private bool isBrandNewItem;

        #endregion fields

        #region public properties

        /// <summary>
        /// The list that holds this plugin. Edit and delete change the list only when it is
        /// non-null, and the edited replacement is given the same list.
        /// </summary>
        public IList collectingContainer { get; set; }

        /// <summary>
        /// this is not part of editable properties
        /// </summary>
        public bool IsDisabled
        {
            get { return isDisabled; }
            set
            {
                // An unchanged value returns early, so PropertyChanged is raised only on a real
                // change.
                if (isDisabled == value) return;
                isDisabled = value;
                OnPropertyChanged("IsDisabled");
            }
        }

        #endregion public properties

        #region public methods


        /// <summary>
        /// Hook called once at the end of InitializeFromKeyValueCollection, after every key has
        /// been tried, including when some keys failed.
        /// </summary>
        protected virtual void PostprocessResoredSettings()
        {
            return;
        }

        public event EventHandler ItemBeingCurrentHasBeenChanged
        {
            add
            {
                EventHandler original;
                EventHandler assumed;
                do
                {
                    // Compare-and-swap loop: read the current delegate and build the combined one.
                    // The result is published only if the field still holds what was read;
                    // otherwise another thread changed it and the loop retries.
                    original = _itemBeingCurrentHasBeenChanged;
                    assumed = (EventHandler) Delegate.Combine(original, value);
                } while (Interlocked.CompareExchange(ref _itemBeingCurrentHasBeenChanged, assumed, original) !=
                         original);
            }
            remove
            {
                EventHandler original;
                EventHandler assumed;
                do
                {
                    original = _itemBeingCurrentHasBeenChanged;
                    // Delegate.Remove returns null when the last handler is removed, which leaves
                    // the event with no subscribers.
                    assumed = (EventHandler) Delegate.Remove(original, value);
                } while (Interlocked.CompareExchange(ref _itemBeingCurrentHasBeenChanged, assumed, original) !=
                         original);
            }
        }

        public BitmapSource PictogramIcon
        {
            get
            {
                if (pictogramIcon == null)
                {
                    InitializePictogramIcon();
                }
                return pictogramIcon;
            }
        }

        /// <summary>
        /// Subclasses override this to give the path of their embedded pictogram;
        /// InitializePictogramIcon looks it up in the assembly from GetExecutingAssembly.
        /// </summary>
        protected virtual string GetEmbeddedResourcePictogramPath()
        {
            return string.Empty;
        }

        private void InitializePictogramIcon()
        {
            EmbeddedResourcesManager embeddedResourcesManager = new EmbeddedResourcesManager();
            Stream stream = embeddedResourcesManager.GetResourceStream(
                GetEmbeddedResourcePictogramPath(),
                new EmbeddedResourcesManager.GetExecutingAssemblyDelegate(GetExecutingAssembly)
                );

            // Without a stream, pictogramIcon stays null and PictogramIcon returns null.
            if (stream != null)
            {
                pictogramIcon = new BitmapImage();
                pictogramIcon.BeginInit();
                // Loaded whole at EndInit, so the stream can be closed at once.
                pictogramIcon.CacheOption = BitmapCacheOption.OnLoad;
                pictogramIcon.StreamSource = stream;
                pictogramIcon.EndInit();
                stream.Dispose();
                // Freezing makes the bitmap immutable, so WPF lets it be used from threads other
                // than the one that created it.
                pictogramIcon.Freeze();
            }
        }


        /// <summary>
        /// descendant classes must implement this method in such a way
        /// that the backing property for the managed resources remains accessible (regardless its accessbility)
        /// </summary>
        /// <returns></returns>
        protected abstract Assembly GetExecutingAssembly();

        /// <summary>
        /// Saves each property named by GetPropertyNames2Store as its ToString text, skipping null
        /// values. An unknown name (GetProperty returns null) or a key already in the dictionary
        /// makes Add or the lookup throw; that exception is recorded in ErrorList and the remaining
        /// names are still processed.
        /// </summary>
        public void StorePropertiesAsKeyValueCollection(Dictionary<string, string> propertyValues)
        {
            Type objectType = GetType();

            List<string> propertyNames2Store = new List<string>();
            GetPropertyNames2Store(propertyNames2Store);

            foreach (string propertyName in propertyNames2Store)
            {
                try
                {
                    // GetProperty finds only public properties, so stored names must match public
                    // properties of the runtime type.
                    object value = objectType.GetProperty(propertyName).GetValue(this, null);
                    if (value != null)
                    {
                        propertyValues.Add(
                            propertyName, value.ToString()
                            );
                    }
                }
                catch (Exception e)
                {
                    AddErrorInfo(
                        new Error
                        {
                            ErrorSeverity = ErrorSeverity.ERROR,
                            Exception = e
                        });
                }
            }
        }

        /// <summary>
        /// Sets each named property from its string. Enums go through Enum.Parse, for example
        /// "Fast" to the member named Fast; other types go through NullableTypeConverter. A failing
        /// key is reported, added to ErrorList and skipped, and the remaining keys are still
        /// applied.
        /// </summary>
        public void InitializeFromKeyValueCollection(Dictionary<string, string> propertyValues)
        {
            Type objectType = GetType();

            foreach (string propertyName in propertyValues.Keys)
            {
                try
                {
                    string stringValue = propertyValues[propertyName];
                    Type ofType = objectType.GetProperty(propertyName).PropertyType;

                    object value = null;
                    if (ofType.IsEnum)
                    {
                        value = Enum.Parse(ofType, stringValue);
                    }
                    else
                    {
                        value = NullableTypeConverter.ChangeType(stringValue, ofType);
                    }

                    objectType.GetProperty(propertyName).SetValue(this, value, null);
                }
                catch (Exception e)
                {
                    // Called with rethrow disallowed, so the loop goes on to the next key after
                    // the error is recorded.
                    GenericExceptionHandler.HandleException(e, /* allowRethrow: */ false);
                    AddErrorInfo(
                        new Error
                        {
                            ErrorSeverity = ErrorSeverity.ERROR,
                            Exception = e
                        });
                }
            }

            // Runs after all properties are assigned, so an override sees the complete restored
            // state.
            PostprocessResoredSettings();

            return;
        }

        /// <summary>
        /// Needs a public parameterless constructor on the runtime type. Only properties listed by
        /// GetPropertyNames2Store with non-null values are carried over; everything else keeps the
        /// values set by the constructor.
        /// </summary>
        public IPlugin Clone()
        {
            Type objectType = GetType();
            object newInstance = Activator.CreateInstance(objectType);

            Dictionary<string, string> propertyValues = new Dictionary<string, string>();
            this.StorePropertiesAsKeyValueCollection(propertyValues);

            PluginBase newAsPlugin = newInstance as PluginBase;
            // Errors raised while restoring go into the new instance's ErrorList, not into this
            // one's.
            newAsPlugin.InitializeFromKeyValueCollection(propertyValues);

            return newAsPlugin;
        }       

        #endregion public methods

        #region public properties

        public IList<Error> ErrorList
        {
            get
            {
                if (errorList == null)
                {
                    errorList = new List<Error>();
                }
                return errorList;
            }
        }

        public void AddErrorInfo(Error error)
        {
            if (error != null)
            {
                ErrorList.Add(error);
            }
        }

        public bool ContainsSevereError()
        {
            // True as soon as at least one entry has ERROR severity; entries of other severities
            // are ignored.
            int errorCount = ErrorList.Where(e =>
            {
                if (e.ErrorSeverity == ErrorSeverity.ERROR) return true;
                return false;
            }).Count();

            return errorCount > 0;
        }

        public bool IsSelectedAsCurrentItem
        {
            get
            {
                return isSelectedAsCurrentItem;
            }
            set
            {
                if (isSelectedAsCurrentItem == value) return;
                isSelectedAsCurrentItem = value;
                OnPropertyChanged("IsSelectedAsCurrentItem");
            }
        }

        /// <summary>
        /// The command parameter carries the host window and its owner. The can-execute delegate
        /// always returns true.
        /// </summary>
        public ICommand EditThisItemCommand
        {
            get
            {
                if (_editThisItemCommand == null)
                {
                    _editThisItemCommand = new RelayCommand<EditPluginHostWndAndOwner>
                        (editPluginHostWndAndOwner =>
                                {
                                    EditThisItem(editPluginHostWndAndOwner, interactiveEdit: true);
                                },
                            editPluginHostWndAndOwner =>
                            {
                                return true;
                            });
                }
                return _editThisItemCommand;
            }
        }

        /// <summary>
        /// Always builds a new instance of the given window's type, whether or not the given window
        /// was closed, because a closed WPF window cannot be shown again. The type needs a public
        /// parameterless constructor.
        /// </summary>
        private Window RecreateWndIfClosed(Window editPluginHostWindow)
        {
            Type hostWindowType = editPluginHostWindow.GetType();
            object newlyCreatedWnd = Activator.CreateInstance(hostWindowType);
            
            Window asWnd = newlyCreatedWnd as Window;
            if (asWnd != null)
            {
                return asWnd;
            }

            return null;
        }

        /// <summary>
        /// Non-interactive path: no window is shown, dialogResult stays true, and this instance
        /// itself is put back at its own index of collectingContainer. The current-item event is
        /// raised if this plugin is selected.
        /// </summary>
        public void SaveEditedPlugin()
        {
            EditThisItem(editPluginHostWndAndOwner: null, interactiveEdit: false);
        }

        /// <summary>
        /// Copies IsDisabled onto the replacement; overrides can copy further settings that the
        /// edit GUI does not handle.
        /// </summary>
        protected virtual void HandleNoEditableGenericProps(IPlugin newInstance)
        {
            newInstance.IsDisabled = IsDisabled;
        }

        /// <summary>
        /// In interactive mode the user edits a clone, so cancelling leaves this instance
        /// untouched. On a true dialog result, the plugin built by the GUI replaces this one in
        /// collectingContainer. Settings are then carried over from this instance to the
        /// replacement, and listeners are notified if this was the current item.
        /// </summary>
        private void EditThisItem(EditPluginHostWndAndOwner editPluginHostWndAndOwner, bool interactiveEdit)
        {
            // Starts as true so the non-interactive path passes the confirmation check below
            // without a dialog.
            bool? dialogResult = true;
            IPluginDefinitionGUI pluginDefinitionGUIHostCtrl = null;

            if (interactiveEdit)
            {
                Window editPluginHostWindow = editPluginHostWndAndOwner.EditPluginHostWnd;
                editPluginHostWindow = RecreateWndIfClosed(editPluginHostWindow);

                editPluginHostWindow.Owner = editPluginHostWndAndOwner.OwnerWindow;

                // The window is bound to this copy, so binding changes made during editing never
                // reach the original plugin.
                IPlugin editablePluginCopy = this.Clone();

                pluginDefinitionGUIHostCtrl = editablePluginCopy.GetPluginSetupGUI();
                pluginDefinitionGUIHostCtrl.InitializeGUIFromPluginData(editablePluginCopy);

                editPluginHostWindow.SizeToContent = SizeToContent.WidthAndHeight;
                // set editable plugin copy as dataContext for binding Edit Plugins Host Window
                editPluginHostWindow.DataContext = editablePluginCopy;
                editPluginHostWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                // Windows with a preview get a fixed minimum size; all others cannot be resized.
                if (pluginDefinitionGUIHostCtrl.SupportsPreview)
                {
                    // this is fixed minimum to accomodate sample pic
                    editPluginHostWindow.MinWidth = 1152;
                    editPluginHostWindow.MinHeight = 600;
                }
                else
                {
                    editPluginHostWindow.ResizeMode = ResizeMode.NoResize;
                }

                // find the place where the definition part of the GUI
                // rendered by specific plug-in should be placed
                ContentControl placeholder = FindPluginGUIPlaceholder(editPluginHostWindow);

                // render definition part of the GUI (specific for this plug-in)
                Control renderedGUIForThisPlugin = pluginDefinitionGUIHostCtrl.GetDefinitionGUI();
                placeholder.Content = renderedGUIForThisPlugin;

                // Blocks until the window closes; the result is true only when the window set
                // DialogResult to true.
                dialogResult = editPluginHostWindow.ShowDialog();
            }

            // Proceeds only on a confirmed result and only when the plugin belongs to a list.
            if (dialogResult.GetValueOrDefault() && dialogResult.HasValue
                    && collectingContainer != null)
            {
                // actual edit has been done by the user
                // replace old plugin with the edited one

                IPlugin editedPlugin = null;
                if (interactiveEdit)
                {
                    // The GUI supplies the plugin to insert, which may be a different instance
                    // from the clone it was given.
                    editedPlugin = pluginDefinitionGUIHostCtrl.GetDefinedPlugin();
                }
                else
                {
                    editedPlugin = this;
                }

                editedPlugin.collectingContainer = this.collectingContainer;
                HandleNoEditableGenericProps(editedPlugin);

                // The cast throws InvalidCastException if the GUI returns a plugin that does not
                // derive from PluginBase.
                PreserveNonEditableInGUIProps(this, (PluginBase)editedPlugin);

                // Requires this instance to be in collectingContainer. Removing and then inserting
                // at the same index keeps the item's position in the list.
                int thisIndex = collectingContainer.IndexOf(this);
                collectingContainer.RemoveAt(thisIndex);

                collectingContainer.Insert(thisIndex, editedPlugin);

                // in case when this plug-in was current at the moment of Edit operation
                // recull the _OurItemBeingCurrentHasBeenChanged event to notify the container
                // about the change of item being current

                if (IsSelectedAsCurrentItem)
                {
                    // Copying the delegate to a local keeps a concurrent unsubscribe from nulling
                    // it between the check and the call.
                    EventHandler handler = _itemBeingCurrentHasBeenChanged;
                    if (handler != null)
                    {
                        // The sender is the replacement, not this instance, so listeners can
                        // switch their current item to it.
                        handler(editedPlugin, new EventArgs());
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Override to name properties that are copied unchanged from the old instance to the
        /// edited one; the default copies none.
        /// </summary>
        protected virtual string[] GetNonEditableGUIProps2Preserve()
        {
            return new string[0];
        }

        /// <summary>
        /// Reads the names from this instance's override and looks them up on the old instance's
        /// type. Names with no matching public property are skipped, and values are copied by
        /// reference.
        /// </summary>
        private void PreserveNonEditableInGUIProps(PluginBase oldInstance, PluginBase newInstance)
        {
            Type objectType = oldInstance.GetType();
            foreach (string propName in this.GetNonEditableGUIProps2Preserve())
            {
                PropertyInfo propInfo = objectType.GetProperty(propName);

                if (propInfo != null)
                {
                    object value = propInfo.GetValue(oldInstance, null);
                    propInfo.SetValue(newInstance, value, null);
                }
            }
        }

        /// <summary>
        /// The host window must contain a UserControl named EDIT_PLUGIN_HOST_CONTROL. That
        /// control's namescope must hold a ContentControl named MAIN_CNT_CTRL, whose template must
        /// contain SPECIFIC_GUI_PLACEHOLDER.
        /// </summary>
        private ContentControl FindPluginGUIPlaceholder(Window editPluginHostWindow)
        {
            UserControl editPluginCommonGUIHostCtrl = editPluginHostWindow.FindName("EDIT_PLUGIN_HOST_CONTROL") as UserControl;
            // ApplyTemplate builds the template's visual tree before the window is shown; without
            // it, names inside the template cannot be found yet.
            editPluginCommonGUIHostCtrl.ApplyTemplate();
            ContentControl mainContentControl = editPluginCommonGUIHostCtrl.FindName("MAIN_CNT_CTRL") as ContentControl;
            mainContentControl.ApplyTemplate();
            // find place where the definition part of the GUI
            // rendered by specific plug-in should be placed
            ContentControl placeholder =
            mainContentControl.Template.FindName(
                                "SPECIFIC_GUI_PLACEHOLDER"
                                , mainContentControl) as ContentControl;
            // Only a missing final placeholder gets this explicit message.
            if (placeholder == null)
            {
                throw new System.ApplicationException("Cannot find element named: SPECIFIC_GUI_PLACEHOLDER");
            }
            return placeholder;
        }

        /// <summary>
        /// The command parameter is an optional confirmation text; null selects the default
        /// question.
        /// </summary>
        public ICommand DeleteThisItemCommand
        {
            get
            {
                if (_deleteThisItemCommand == null)
                {
                    _deleteThisItemCommand = new RelayCommand<string>
                        (param =>
                                {
                                    this.DeleteThisItem(param);
                                }, null);
                }
                return _deleteThisItemCommand;
            }
        }

        /// <summary>
        /// The question is shown even when collectingContainer is null, but removal happens only on
        /// Yes and when the plugin belongs to a list.
        /// </summary>
        private void DeleteThisItem(string deleteQuestion)
        {
            string deleteMessage = "Are you sure to delete the item?";

            if (MessageBox.Show(
                deleteQuestion == null ? deleteMessage : deleteQuestion //message
                , string.Empty //caption
                , MessageBoxButton.YesNo // buttons
                , MessageBoxImage.Question) == MessageBoxResult.Yes // messageBoxResult
                && this.collectingContainer != null)
            {
                collectingContainer.Remove(this);
            }
        }

        public bool IsBrandNewItem
        {
            get { return isBrandNewItem; }
            set
            {
                if (value == isBrandNewItem) return;
                isBrandNewItem = value;
                OnPropertyChanged("IsBrandNewItem");
            }
        }

        /// <summary>
        /// Subclasses add the public property names to save; these drive both
        /// StorePropertiesAsKeyValueCollection and Clone.
        /// </summary>
        protected abstract void GetPropertyNames2Store(List<string> namesCollection);

        public abstract string HumanReadableName
        {
            get;
        }

        public abstract string HumanReadableShortDescr
        {
            get;
        }

        /// <summary>
        /// EditThisItem calls this on the clone being edited, and the returned object also builds
        /// the plugin that replaces this one.
        /// </summary>
        public abstract IPluginDefinitionGUI GetPluginSetupGUI();

        public abstract bool IsInputValid(out string errorMessage);

        #endregion public properties

    }
}
