using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FacebookDataSource;
using Melralor.Public.Common;
using Melralor.Public.ContainerDomain;
using Melralor.Public.DataSource;
using Melralor.Public.FileDomain.Metadata;
using Melralor.Public.GraphicProcessing;
using Microsoft.Win32;
using PicasaDataSourceLib;
using RadialSoftenLib;
using Image = Melralor.Public.FileDomain.Image;

namespace PluginHost
{
    /// <summary>
    /// Holds the plug-ins in their lists, browses the selected data source and shows and changes its
    /// photos through it, drawing the selected image processor over the shown photo.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ObservableCollection<IDataSource> dataSources = new ObservableCollection<IDataSource>();
        private readonly ObservableCollection<IImageProcessor> processors = new ObservableCollection<IImageProcessor>();
        private readonly Stack<Container> parents = new Stack<Container>();
        private IDataSource source;
        private Container container;
        private BitmapSource shownBitmap;

        public MainWindow()
        {
            InitializeComponent();
            Add(dataSources, new FacebookDS());
            Add(dataSources, new PicasaDataSourceLib.PicasaDataSource { PicasaAccessMode = PicasaAccessMode.USER_NAME, AlbumOwnerUserId = Environment.UserName });
            Add(processors, new RadialSoftenWPF());
            dataSourceList.ItemsSource = dataSources;
            processorList.ItemsSource = processors;
            UpdateButtons();
        }

        private static void Add<T>(ObservableCollection<T> list, T plugin) where T : IPlugin
        {
            plugin.collectingContainer = list;
            list.Add(plugin);
        }

        private object SelectedItem
        {
            get { return itemList.SelectedItem == null ? null : ((ListBoxItem)itemList.SelectedItem).Tag; }
        }

        #region plug-in lists

        private void Edit(object plugin)
        {
            if (plugin == null) return;
            ((PluginBase)plugin).EditThisItemCommand.Execute(
                new EditPluginHostWndAndOwner { OwnerWindow = this, EditPluginHostWnd = new EditPluginHostWindow() });
        }

        private void OnEditDataSource(object sender, RoutedEventArgs e)
        {
            Edit(dataSourceList.SelectedItem);
        }

        private void OnEditProcessor(object sender, RoutedEventArgs e)
        {
            Edit(processorList.SelectedItem);
        }

        private void OnDeleteDataSource(object sender, RoutedEventArgs e)
        {
            if (dataSourceList.SelectedItem != null) ((PluginBase)dataSourceList.SelectedItem).DeleteThisItemCommand.Execute(null);
        }

        private void OnDeleteProcessor(object sender, RoutedEventArgs e)
        {
            if (processorList.SelectedItem != null) ((PluginBase)processorList.SelectedItem).DeleteThisItemCommand.Execute(null);
        }

        private void OnSetStartupDefault(object sender, RoutedEventArgs e)
        {
            if (dataSourceList.SelectedItem != null) ((DataSourceBase)dataSourceList.SelectedItem).SetAsStartupDefaultCommand.Execute(null);
        }

        private void OnDataSourceSelected(object sender, SelectionChangedEventArgs e)
        {
            UpdateButtons();
        }

        private void OnProcessorSelected(object sender, SelectionChangedEventArgs e)
        {
            Render();
        }

        #endregion

        #region browsing and showing

        /// <summary>
        /// Runs a data source call off the UI thread, as the plug-ins expect, then goes on here. A
        /// message the call returns, or an exception it throws, is shown in a message box.
        /// </summary>
        private async void Run(Func<string> call, Action then)
        {
            try
            {
                string message = await Task.Run(call);
                if (message != null) MessageBox.Show(this, message);
                then?.Invoke();
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message);
            }
            UpdateButtons();
        }

        private void OnOpenRoot(object sender, RoutedEventArgs e)
        {
            source = dataSourceList.SelectedItem as IDataSource;
            if (source == null) return;
            ((DataSourceBase)source).CommunicatesWndParentWnd = this;
            parents.Clear();
            Container root = null;
            IDataSource opened = source;
            Run(() => { opened.Initialize(); root = opened.GetRootContainerShallow(); return null; }, () => Load(root));
        }

        private void Load(Container toLoad)
        {
            Container[] containers = null;
            Image[] files = null;
            Run(() => { source.GetSubCntsAndFiles(toLoad, out containers, out files); return null; }, () =>
            {
                container = toLoad;
                currentPath.Text = string.Join(" / ", parents.Reverse().Concat(new[] { toLoad }).Select(c => c.DisplayName));
                itemList.Items.Clear();
                foreach (Container sub in containers ?? new Container[0])
                {
                    itemList.Items.Add(new ListBoxItem { Content = "[" + sub.DisplayName + "]", Tag = sub });
                }
                foreach (Image file in files ?? new Image[0])
                {
                    itemList.Items.Add(new ListBoxItem { Content = file.FileName, Tag = file });
                }
            });
        }

        private void Reload()
        {
            if (container != null) Load(container);
        }

        private void OnOpenItem(object sender, MouseButtonEventArgs e)
        {
            Container sub = SelectedItem as Container;
            if (sub == null) return;
            parents.Push(container);
            Load(sub);
        }

        private void OnUp(object sender, RoutedEventArgs e)
        {
            if (parents.Count > 0) Load(parents.Pop());
        }

        private void OnItemSelected(object sender, SelectionChangedEventArgs e)
        {
            Image image = SelectedItem as Image;
            if (image != null) Show(image);
            UpdateButtons();
        }

        private void Show(Image image)
        {
            BitmapImage bitmap = null;
            string description = null;
            Run(() =>
            {
                using (Stream stream = source.GetImageBinaryStream(image, null))
                {
                    if (stream == null) return "The picture cannot be read.";
                    bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();
                    bitmap.Freeze();
                }
                description = source.GetFullSizeImgDescrString(image, container);
                return null;
            }, () =>
            {
                shownBitmap = bitmap;
                descriptionText.Text = description;
                Render();
            });
        }

        /// <summary>
        /// Draws the shown photo, with the selected image processor drawn over it.
        /// </summary>
        private void Render()
        {
            if (shownBitmap == null) return;
            int width = shownBitmap.PixelWidth, height = shownBitmap.PixelHeight;
            var visual = new DrawingVisual();
            using (DrawingContext drawingContext = visual.RenderOpen())
            {
                drawingContext.DrawImage(shownBitmap, new Rect(0, 0, width, height));
                IImageProcessor processor = processorList.SelectedItem as IImageProcessor;
                if (processor != null)
                {
                    processor.ProcessImageWPF(drawingContext, shownBitmap, width, height, processor.ExternalIntensityPerc, null);
                }
            }
            var rendered = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            rendered.Render(visual);
            picture.Source = rendered;
        }

        private void OnFullSize(object sender, RoutedEventArgs e)
        {
            Image image = SelectedItem as Image;
            Run(() => { source.SwitchToFullsize(container, image); return null; }, () => Show(image));
        }

        #endregion

        #region changing photos

        private void UpdateButtons()
        {
            IDataSource ds = source;
            bool writable = ds != null && container != null && !ds.IsDSReadOnly;
            bool isImage = SelectedItem is Image;
            uploadButton.IsEnabled = writable;
            newAlbumButton.IsEnabled = writable && ds.SupportsNewFolderCreation;
            renameButton.IsEnabled = writable && ds.SupportsObjectRename && SelectedItem != null;
            deleteButton.IsEnabled = writable && ds.SupportsObjectDelete && SelectedItem != null;
            rotateButton.IsEnabled = writable && ds.SupportsFileContentsEdit && isImage;
            metadataButton.IsEnabled = writable && ds.SupportsMetadataEdit && isImage;
            fullSizeButton.IsEnabled = ds != null && ds.SupportsDownsizedFullImages && isImage;
        }

        private void OnUpload(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog(this) != true) return;
            byte[] bytes = File.ReadAllBytes(dialog.FileName);
            string fileName = Path.GetFileName(dialog.FileName);
            Run(() =>
            {
                Image pasted, overwritten;
                string message;
                Guid? messageGuid;
                DSWriteResultEnum result = source.PasteFile(container, bytes, bytes.Length, fileName, false, true, null, false, null,
                    out pasted, out overwritten, out message, out messageGuid);
                return message ?? (result == DSWriteResultEnum.FILE_WRITEN ? null : result.ToString());
            }, Reload);
        }

        private void OnNewAlbum(object sender, RoutedEventArgs e)
        {
            string name = nameBox.Text;
            Run(() => { source.CreateContainer(container, name); return null; }, Reload);
        }

        private void OnRename(object sender, RoutedEventArgs e)
        {
            object item = SelectedItem;
            string name = nameBox.Text;
            Run(() =>
            {
                if (item is Container) source.MoveContainer((Container)item, null, name);
                else source.MoveFile((Image)item, null, name);
                return null;
            }, Reload);
        }

        private void OnDelete(object sender, RoutedEventArgs e)
        {
            object item = SelectedItem;
            Run(() =>
            {
                if (item is Container) source.DeleteContainer((Container)item);
                else source.DeleteFile((Image)item);
                return null;
            }, Reload);
        }

        private void OnRotate(object sender, RoutedEventArgs e)
        {
            Image image = (Image)SelectedItem;
            Run(() => { source.RotateImage(image, Rotation.Rotate90, false, false, null); return null; }, () => Show(image));
        }

        private void OnSaveMetadata(object sender, RoutedEventArgs e)
        {
            Image image = (Image)SelectedItem;
            var metadata = new MetadataEditViewModel
            {
                Comment = commentBox.Text,
                CommentEditMode = MetadataEditMode.OVERWRITE,
                Keywords = keywordsBox.Text,
                KeywordsEditMode = MetadataEditMode.APPEND
            };
            Run(() => { source.SaveChangedMetadataNoStream(image, metadata); return null; }, null);
        }

        #endregion
    }
}
