/*
 * Runs a test window for data-source and image-processor plug-ins. Open initializes a data source
 * and loads its root, and every later navigation goes through Load, which sets the shown container
 * and uses a stack of ancestors for Up and for the path line. Each data-source call goes through
 * Run, which does the work on a thread-pool thread, then updates the window back on the UI thread
 * and finally refreshes the buttons. The last photo read is kept so that Draw can lay the selected
 * processor over it for display, for the edit window's preview and for saving. Copy and cut only
 * remember the item and its source until Paste.
 */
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
using Melralor.Diagnostics;
using Melralor.Public.Common;
using Melralor.Public.ContainerDomain;
using Melralor.Public.DataSource;
using Melralor.Public.FileDomain;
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
        /// <summary>
        /// Ancestors of the shown container, nearest on top: OnOpenItem pushes before descending,
        /// OnUp pops, and Open clears it for a new root.
        /// </summary>
        private readonly Stack<Container> parents = new Stack<Container>();
        /// <summary>
        /// Set only by Open; while it is null, UpdateButtons keeps every change button disabled.
        /// </summary>
        private IDataSource source;
        /// <summary>
        /// Set only in Load's continuation, so it names the container that itemList actually shows.
        /// </summary>
        private Container container;
        /// <summary>
        /// The photo as read by Show, before any processor; Draw always starts from this, so
        /// processor effects never pile up on one another.
        /// </summary>
        private BitmapSource shownBitmap;
        /// <summary>
        /// Copy state: the item, the data source it came from and whether it was cut. Paste does
        /// not clear it, so the same item can be pasted again, possibly into another data source.
        /// </summary>
        private object copiedItem;
        private IDataSource copiedFrom;
        private bool isCut;

        public MainWindow()
        {
            InitializeComponent();
            Add(dataSources, new FacebookDS());
            // The Picasa source starts in user-name mode with the current Windows user name as
            // album owner.
            Add(dataSources, new PicasaDataSourceLib.PicasaDataSource { PicasaAccessMode = PicasaAccessMode.USER_NAME, AlbumOwnerUserId = Environment.UserName });
            // The processor is whatever plug-in RadialSoften's setup panel defines with its
            // initial settings.
            Add(processors, (IImageProcessor)new RadialSoftenWPF().GetPluginSetupGUI().GetDefinedPlugin());
            dataSourceList.ItemsSource = dataSources;
            processorList.ItemsSource = processors;
            // With no source open and nothing selected, this turns every action button off.
            UpdateButtons();
        }

        private static void Add<T>(ObservableCollection<T> list, T plugin) where T : IPlugin
        {
            // The plug-in is told which list holds it before it is added to that list.
            plugin.collectingContainer = list;
            list.Add(plugin);
        }

        private object SelectedItem
        {
            // Load wraps each Container or Image in a ListBoxItem and keeps the object in Tag, so
            // this unwraps it; null when nothing is selected.
            get { return itemList.SelectedItem == null ? null : ((ListBoxItem)itemList.SelectedItem).Tag; }
        }

        #region plug-in lists

        private void Edit(object plugin)
        {
            // The edit command gets a fresh EditPluginHostWindow owned by this window for each
            // edit.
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
            // Redraws the shown photo with the newly chosen processor, or plain when none is
            // selected.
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
                // The call runs on the thread pool; the await resumes on the UI thread, where the
                // message box and the continuation can touch controls.
                string message = await Task.Run(call);
                if (message != null) MessageBox.Show(this, message);
                // The continuation runs only when the call returns, even after a message; if the
                // call throws, it is skipped, so the window keeps showing the previous state.
                then?.Invoke();
            }
            catch (Exception exc)
            {
                // Catches exceptions from the call and from the continuation alike, since both run
                // inside this try.
                GenericExceptionHandler.HandleException(exc, true);
            }
            // Runs after both success and failure, so the buttons match whatever state the
            // continuation left.
            UpdateButtons();
        }

        private void OnOpenRoot(object sender, RoutedEventArgs e)
        {
            // Selecting a data source only updates the buttons; it is browsed only through this
            // button.
            if (dataSourceList.SelectedItem != null) Open((DataSourceBase)dataSourceList.SelectedItem);
        }

        /// <summary>
        /// Browses the data source from its root as the current item, the others no longer current.
        /// </summary>
        private void Open(DataSourceBase opened)
        {
            source = opened;
            // Exactly one data source, the opened one, is marked as the current item.
            foreach (PluginBase dataSource in dataSources) dataSource.IsSelectedAsCurrentItem = dataSource == opened;
            // Removing the handler before adding it keeps it attached once, so opening the same
            // source again does not reopen it twice per event.
            opened.ItemBeingCurrentHasBeenChanged -= OnCurrentDataSourceReplaced;
            opened.ItemBeingCurrentHasBeenChanged += OnCurrentDataSourceReplaced;
            opened.CommunicatesWndParentWnd = this;
            // A new root has no ancestors, so Up does nothing until the user descends.
            parents.Clear();
            Container root = null;
            // root is filled on the pool thread after Initialize and read in the continuation, and
            // Load then starts its own background call.
            Run(() => { opened.Initialize(); root = opened.GetRootContainerShallow(); return null; }, () => Load(root));
        }

        /// <summary>
        /// An Edit replaced the open data source: the edited instance is browsed from its root.
        /// </summary>
        private void OnCurrentDataSourceReplaced(object sender, EventArgs e)
        {
            Open((DataSourceBase)sender);
        }

        private void Load(Container toLoad)
        {
            // Filled on the pool thread and read only in the continuation, which runs after the
            // await.
            Container[] containers = null;
            Image[] files = null;
            Run(() => { source.GetSubCntsAndFiles(toLoad, out containers, out files); return null; }, () =>
            {
                // The container changes only once its contents arrive, so Reload and the write
                // actions keep using the last container actually shown.
                container = toLoad;
                // The stack enumerates nearest first, so Reverse puts the root first: with root
                // pushed, then A, and B loading, the line reads "root / A / B".
                currentPath.Text = string.Join(" / ", parents.Reverse().Concat(new[] { toLoad }).Select(c => c.DisplayName));
                itemList.Items.Clear();
                // A null array from the source counts as empty.
                foreach (Container sub in containers ?? new Container[0])
                {
                    // Albums are listed first and shown in brackets; files follow them.
                    itemList.Items.Add(new ListBoxItem { Content = "[" + sub.DisplayName + "]", Tag = sub });
                }
                foreach (Image file in files ?? new Image[0])
                {
                    var thumbnail = new System.Windows.Controls.Image { Width = 48, Height = 48, Margin = new Thickness(0, 0, 4, 0) };
                    var content = new StackPanel { Orientation = Orientation.Horizontal };
                    content.Children.Add(thumbnail);
                    content.Children.Add(new TextBlock { Text = file.FileName, VerticalAlignment = VerticalAlignment.Center });
                    itemList.Items.Add(new ListBoxItem { Content = content, Tag = file });
                    // Each thumbnail loads on its own and fills in later; the list is not held
                    // back waiting for them.
                    ShowThumbnail(source, file, thumbnail);
                }
            });
        }

        private async void ShowThumbnail(IDataSource dataSource, Image file, System.Windows.Controls.Image thumbnail)
        {
            // Reading and decoding happen on the thread pool, and the frozen bitmap is then set on
            // the UI thread.
            thumbnail.Source = await Task.Run(() => ReadBitmap(dataSource.GetThumbnailBinaryStream(file)));
        }

        private static BitmapImage ReadBitmap(Stream stream)
        {
            // A null stream gives a null bitmap, which Show reports as an unreadable picture.
            if (stream == null) return null;
            using (stream)
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad decodes the whole picture during EndInit, so the stream can be disposed
                // when the using block ends.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                // Freezing lets a bitmap built on a pool thread be used by the UI thread.
                bitmap.Freeze();
                return bitmap;
            }
        }

        private void Reload()
        {
            // Nothing is reloaded before the first container has loaded.
            if (container != null) Load(container);
        }

        private void OnOpenItem(object sender, MouseButtonEventArgs e)
        {
            Container sub = SelectedItem as Container;
            if (sub == null) return;
            // The shown container becomes the nearest ancestor before the sub-album loads.
            parents.Push(container);
            Load(sub);
        }

        private void OnUp(object sender, RoutedEventArgs e)
        {
            // At the root the stack is empty and Up does nothing.
            if (parents.Count > 0) Load(parents.Pop());
        }

        private void OnItemSelected(object sender, SelectionChangedEventArgs e)
        {
            Image image = SelectedItem as Image;
            // Selecting an album only updates the buttons; albums open through OnOpenItem.
            if (image != null) Show(image);
            UpdateButtons();
        }

        /// <summary>
        /// Shows the photo; its size, date taken and camera, where the metadata has them, go into
        /// the description line, and its comment and keywords into their boxes.
        /// </summary>
        private void Show(Image image)
        {
            BitmapImage bitmap = null;
            string description = null;
            // Starts empty so the description line still builds when the source has no metadata.
            var metadata = new ExifMetadataBridge();
            Run(() =>
            {
                bitmap = ReadBitmap(source.GetImageBinaryStream(image, null));
                // Returning a message makes Run show it and still run the continuation, which then
                // clears the shown photo because bitmap is null.
                if (bitmap == null) return "The picture cannot be read.";
                description = source.GetFullSizeImgDescrString(image, container);
                // A null answer keeps the empty metadata.
                metadata = source.ReadMetadataNoStream(image) ?? metadata;
                return null;
            }, () =>
            {
                shownBitmap = bitmap;
                var parts = new List<string> { description, metadata.CameraModel };
                if (metadata.Width.HasValue && metadata.Height.HasValue) parts.Add(metadata.Width + " x " + metadata.Height);
                if (metadata.DateImageTaken.HasValue) parts.Add(metadata.DateImageTaken.Value.ToString("g"));
                // Null and empty parts are dropped: description "Beach", no camera, 4000 by 3000
                // pixels and a date give "Beach, 4000 x 3000, " followed by the date in the
                // culture's short date and time.
                descriptionText.Text = string.Join(", ", parts.Where(part => !string.IsNullOrEmpty(part)));
                commentBox.Text = metadata.Comment;
                keywordsBox.Text = metadata.Keywords;
                Render();
            });
        }

        private void Render()
        {
            picture.Source = Draw(processorList.SelectedItem as IImageProcessor);
        }

        /// <summary>
        /// The shown photo with the image processor, if any, drawn over it; null while no photo is
        /// shown. The edit window's preview draws through here too.
        /// </summary>
        public BitmapSource Draw(IImageProcessor processor)
        {
            if (shownBitmap == null) return null;
            // The output keeps the photo's pixel size.
            int width = shownBitmap.PixelWidth, height = shownBitmap.PixelHeight;
            var visual = new DrawingVisual();
            using (DrawingContext drawingContext = visual.RenderOpen())
            {
                // The photo is drawn first so the processor paints over it in the same drawing
                // context.
                drawingContext.DrawImage(shownBitmap, new Rect(0, 0, width, height));
                if (processor != null)
                {
                    processor.ProcessImageWPF(drawingContext, shownBitmap, width, height, processor.ExternalIntensityPerc, null);
                }
            }
            // At 96 DPI one device-independent unit is one pixel, so the rectangle drawn above
            // covers the target bitmap exactly.
            var rendered = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            rendered.Render(visual);
            return rendered;
        }

        private void OnFullSize(object sender, RoutedEventArgs e)
        {
            Image image = SelectedItem as Image;
            // After the switch the photo is shown again, which reads it afresh from the source.
            Run(() => { source.SwitchToFullsize(container, image); return null; }, () => Show(image));
        }

        #endregion

        #region changing photos

        private void UpdateButtons()
        {
            IDataSource ds = source;
            // Every change needs an open source, a loaded container and a source that is not
            // read-only.
            bool writable = ds != null && container != null && !ds.IsDSReadOnly;
            bool isImage = SelectedItem is Image;
            uploadButton.IsEnabled = writable;
            newAlbumButton.IsEnabled = writable && ds.SupportsNewFolderCreation;
            renameButton.IsEnabled = writable && ds.SupportsObjectRename && SelectedItem != null;
            deleteButton.IsEnabled = writable && ds.SupportsObjectDelete && SelectedItem != null;
            rotateButton.IsEnabled = writable && ds.SupportsFileContentsEdit && isImage;
            // Saving with the filter has the same needs as rotating: content editing and a
            // selected photo.
            saveButton.IsEnabled = rotateButton.IsEnabled;
            copyButton.IsEnabled = SelectedItem != null;
            // Cut takes the item away from its source, so it is enabled exactly when delete is.
            cutButton.IsEnabled = deleteButton.IsEnabled;
            // Paste needs only a remembered item; that item may come from another data source.
            pasteButton.IsEnabled = writable && copiedItem != null;
            metadataButton.IsEnabled = writable && ds.SupportsMetadataEdit && isImage;
            // Full size also works on read-only sources, since it changes nothing.
            fullSizeButton.IsEnabled = ds != null && ds.SupportsDownsizedFullImages && isImage;
        }

        private void OnUpload(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            IList<string> extensions = source.GetAcceptedPasteExtensions();
            // Extensions .jpg and .png give "Pictures|*.jpg;*.png"; a null list leaves the dialog
            // without a filter.
            if (extensions != null) dialog.Filter = "Pictures|" + string.Join(";", extensions.Select(extension => "*" + extension));
            if (dialog.ShowDialog(this) != true) return;
            byte[] bytes = File.ReadAllBytes(dialog.FileName);
            string fileName = Path.GetFileName(dialog.FileName);
            // Captured now so that the background paste targets the source and container of the
            // click even if the user navigates meanwhile.
            IDataSource into = source;
            Container target = container;
            Run(() => PasteBytes(into, target, bytes, fileName, null, false, null), Reload);
        }

        /// <summary>
        /// Pastes a picture without overwriting. Into a remote data source with an upload size set,
        /// the picture goes scaled to that longer side and encoded as JPEG at its JPEG level.
        /// Answers the message to show, or null.
        /// </summary>
        private static string PasteBytes(IDataSource into, Container target, byte[] bytes, string fileName,
            Image sourceImage, bool isCutMoveOperation, IDataSource from)
        {
            var remote = into as IRemoteDataSource;
            // An upload size of zero or less sends the bytes unchanged.
            if (remote != null && remote.UploadLongerDimResPx > 0)
            {
                BitmapSource original = ReadBitmap(new MemoryStream(bytes));
                // The factor is capped at 1, so pictures are never enlarged: a limit of 1600 turns
                // 4000 x 3000 into 0.4, giving 1600 x 1200, while 1200 x 900 stays at 1.0 and is
                // still re-encoded.
                double factor = Math.Min(1.0, (double)remote.UploadLongerDimResPx / Math.Max(original.PixelWidth, original.PixelHeight));
                bytes = EncodeJpeg(new TransformedBitmap(original, new ScaleTransform(factor, factor)),
                    new JpegBitmapEncoder { QualityLevel = remote.JpegCompressionLevel });
                // The name follows the new encoding, so beach.png becomes beach.jpg.
                fileName = Path.ChangeExtension(fileName, ".jpg");
            }
            Image pasted, overwritten;
            string message;
            Guid? messageGuid;
            DSWriteResultEnum result = into.PasteFile(target, bytes, bytes.Length, fileName, false, true, sourceImage, isCutMoveOperation, from,
                out pasted, out overwritten, out message, out messageGuid);
            return Report(result, message);
        }

        private static string Report(DSWriteResultEnum result, string message)
        {
            // A message from the source wins; otherwise only a result other than FILE_WRITEN is
            // reported, by its enum name.
            return message ?? (result == DSWriteResultEnum.FILE_WRITEN ? null : result.ToString());
        }

        private static byte[] EncodeJpeg(BitmapSource picture, JpegBitmapEncoder encoder)
        {
            // Frames pile up on an encoder, so each call needs a fresh encoder holding only this
            // picture.
            encoder.Frames.Add(BitmapFrame.Create(picture));
            using (var output = new MemoryStream())
            {
                encoder.Save(output);
                // The bytes are copied out before the stream is disposed.
                return output.ToArray();
            }
        }

        private void OnCopy(object sender, RoutedEventArgs e)
        {
            Remember(false);
        }

        private void OnCut(object sender, RoutedEventArgs e)
        {
            Remember(true);
        }

        private void Remember(bool cut)
        {
            // Whatever is selected is remembered, album or photo; Paste treats anything that is
            // not an Image as a Container.
            copiedItem = SelectedItem;
            copiedFrom = source;
            isCut = cut;
            UpdateButtons();
        }

        /// <summary>
        /// Pastes the copied photo, or the copied album and then each of its photos, into the
        /// current container of the open data source.
        /// </summary>
        private void OnPaste(object sender, RoutedEventArgs e)
        {
            // Captured on the UI thread so the background paste is not affected by later clicks.
            object item = copiedItem;
            IDataSource from = copiedFrom, into = source;
            Container target = container;
            bool cut = isCut;
            Run(() =>
            {
                Image image = item as Image;
                if (image != null) return PastePhoto(from, image, into, target, cut);
                Container album = (Container)item, pastedAlbum;
                string message;
                Guid? messageGuid;
                // The album is pasted under its display name, and its report comes first in the
                // list.
                var messages = new List<string> { Report(into.PasteContainer(target, album, album.DisplayName, out pastedAlbum, false, true, out message, out messageGuid), message) };
                // Photos follow only when the album was created; only the album's photos are
                // pasted, not its sub-albums.
                if (pastedAlbum != null)
                {
                    Container[] containers;
                    Image[] photos;
                    // The photos are listed by the data source they came from, then each is pasted
                    // into the new album.
                    from.GetSubCntsAndFiles(album, out containers, out photos);
                    messages.AddRange((photos ?? new Image[0]).Select(photo => PastePhoto(from, photo, into, pastedAlbum, cut)));
                }
                // A successful paste reports null and is dropped, so two failed photos give two
                // lines and full success gives no message.
                messages.RemoveAll(m => m == null);
                return messages.Count == 0 ? null : string.Join(Environment.NewLine, messages);
            }, Reload);
        }

        private static string PastePhoto(IDataSource from, Image image, IDataSource into, Container target, bool cut)
        {
            // The whole picture is buffered, because PasteBytes needs a byte array and its length.
            var bytes = new MemoryStream();
            using (Stream stream = from.GetImageBinaryStream(image, null))
            {
                if (stream == null) return "The picture cannot be read.";
                stream.CopyTo(bytes);
            }
            return PasteBytes(into, target, bytes.ToArray(), image.FileName, image, cut, from);
        }

        /// <summary>
        /// Saves the shown photo as drawn with the selected image processor, as JPEG, with the
        /// comment and keywords in their boxes.
        /// </summary>
        private void OnSaveWithFilter(object sender, RoutedEventArgs e)
        {
            Image image = (Image)SelectedItem;
            // Draw answers null while no photo is shown, and then nothing is saved.
            BitmapSource drawn = Draw(processorList.SelectedItem as IImageProcessor);
            if (drawn == null) return;
            // Encoded with the encoder's defaults; the upload size and JPEG level used by
            // PasteBytes do not apply here.
            byte[] bytes = EncodeJpeg(drawn, new JpegBitmapEncoder());
            MetadataEditViewModel metadata = MetadataFromBoxes();
            Container target = container;
            Run(() =>
            {
                source.SaveChanges2RemoteFileWRecompress(target, image, new MemoryStream(bytes), "image/jpeg", image.FileName, metadata);
                return null;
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
                // A Container is renamed through MoveContainer; anything else is taken as an
                // Image.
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
            // Turns the photo 90 degrees, then shows it again so the new orientation is read back
            // from the source.
            Run(() => { source.RotateImage(image, Rotation.Rotate90, false, false, null); return null; }, () => Show(image));
        }

        private void OnSaveMetadata(object sender, RoutedEventArgs e)
        {
            Image image = (Image)SelectedItem;
            MetadataEditViewModel metadata = MetadataFromBoxes();
            // No continuation: the list and the shown photo stay as they are.
            Run(() => { source.SaveChangedMetadataNoStream(image, metadata); return null; }, null);
        }

        private MetadataEditViewModel MetadataFromBoxes()
        {
            // Per the edit modes, the comment replaces the stored one, while the keywords are
            // appended to those already stored.
            return new MetadataEditViewModel
            {
                Comment = commentBox.Text,
                CommentEditMode = MetadataEditMode.OVERWRITE,
                Keywords = keywordsBox.Text,
                KeywordsEditMode = MetadataEditMode.APPEND
            };
        }

        #endregion
    }
}
