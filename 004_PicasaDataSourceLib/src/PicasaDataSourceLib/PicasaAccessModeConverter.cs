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
            object obj1;
            if (value == null)
                obj1 = string.Empty;
            else
                switch((PicasaAccessMode)value) 
                {
                    case PicasaAccessMode.COMMUNITY_SEARCH: 
                        obj1 = global::PicasaDataSource.Properties.Resources.PicasaAccessMode_CommunitySearch;
                        break;
                    case PicasaAccessMode.URL: 
                        obj1 = global::PicasaDataSource.Properties.Resources.PicasaAccessMode_URL;
                        break;
                    case PicasaAccessMode.USER_NAME:
                        obj1 = global::PicasaDataSource.Properties.Resources.PicasaAccessMode_GalleryOwnerName;
                        break;
                    default:
                        throw new System.ApplicationException("Unsupported PicasaAccessMode value: " + (value == null ? "null" : value.ToString()));
                }
            return obj1;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
