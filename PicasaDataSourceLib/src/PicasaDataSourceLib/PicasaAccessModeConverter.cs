/*
 * Turns a PicasaAccessMode value into its localized caption from the project resources, for
 * one-way display only; converting back throws.
 */
namespace PicasaDataSourceLib
{
    using System;
    using System.Windows.Data;

    using Google.Picasa;

    public class PicasaAccessModeConverter : IValueConverter
    {
        #region Public methods

        public PicasaAccessModeConverter() 
        {
        }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object caption;
            // A null value gives an empty caption instead of an exception, so an unset binding
            // shows blank.
            if (value == null)
                caption = string.Empty;
            else
                switch((PicasaAccessMode)value) 
                {
                    case PicasaAccessMode.COMMUNITY_SEARCH: 
                        caption = global::PicasaDataSource.Properties.Resources.PicasaAccessMode_CommunitySearch;
                        break;
                    case PicasaAccessMode.URL: 
                        caption = global::PicasaDataSource.Properties.Resources.PicasaAccessMode_URL;
                        break;
                    case PicasaAccessMode.USER_NAME:
                        caption = global::PicasaDataSource.Properties.Resources.PicasaAccessMode_GalleryOwnerName;
                        break;
                    // Any value outside the three listed modes, such as an integer cast to the
                    // enum, throws here. Adding a mode therefore needs a new case and a resource
                    // string.
                    default:
                        throw new System.ApplicationException("Unsupported PicasaAccessMode value: " + (value == null ? "null" : value.ToString()));
                }
            return caption;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Captions are never parsed back, so a two-way binding through this converter fails
            // when it writes.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
