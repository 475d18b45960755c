/*
 * Supplies the PicasaAccessMode values with display captions for binding in lists such as combo
 * boxes. The base class builds All lazily, on first read, by running each enum value through the
 * PicasaAccessModeConverter returned here.
 */
using System.Windows.Data;
using PicasaDataSource.Properties;
using PicasaDataSource;

namespace PicasaDataSourceLib
{
    public class PicasaAccessModeAllValues : EnumAllValuesGenericBase<PicasaAccessMode>
    {
        #region Public methods

        public PicasaAccessModeAllValues() 
        {
        }

        #endregion

        #region Nonpublic methods

        protected override IValueConverter GetValueConverter()
        {
            return new PicasaAccessModeConverter();
        }
        #endregion
    }

    /// <summary>
    /// Pairs one enum value with its caption; the base class fills both through the setters while
    /// building All.
    /// </summary>
    public class EnumLocHelperLocal<T>
    {
        #region Private fields

        private T m_enumLocalValue;
        private string m_sEnumLocalString;

        #endregion

        #region Public methods

        public T EnumValue
        {
            get
            {
                return m_enumLocalValue;
            }
            set
            {
                m_enumLocalValue = value; 
            }
        }

        public string DisplayCaption
        {
            get
            {
                return m_sEnumLocalString;
            }
            set
            {
                m_sEnumLocalString = value;
            }
        }
        #endregion
    }
}
