using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace PicasaDataSourceLib
{
    ///<summary>
    ///Base class for lists of all enum values with their display captions
    ///</summary>
    public abstract class EnumAllValuesGenericBase<T>
    {
        #region Public methods

        ///<summary>
        ///Returns combo-enabled values description
        ///</summary>
        public System.Collections.Generic.List<EnumLocHelperLocal<T>> All
        {
            get
            {
                // Captions are built on first access and the same list instance is returned
                // afterwards. Changes callers make to it show up in later reads.
                if (m_sourceCollection == null)
                {
                    m_sourceCollection = InitializeAllEnumValues();
                }
                return m_sourceCollection;
            }
        }

        #endregion

        #region Nonpublic methods

        ///<summary>
        ///Returns IValueConverter with implementation of Convert and ConvertBack 
        ///methods 
        ///</summary>
        protected abstract IValueConverter GetValueConverter();

        ///<summary>
        ///Calculates descriptions for all enum possible values
        ///</summary>
        protected virtual System.Collections.Generic.List<EnumLocHelperLocal<T>> InitializeAllEnumValues()
        {
            // T must be an enum type, because Enum.GetValues throws otherwise. Items come in the
            // order GetValues returns, which is sorted by underlying value.
            System.Collections.Generic.List<EnumLocHelperLocal<T>> res =
                new System.Collections.Generic.List<EnumLocHelperLocal<T>>();
            IValueConverter converter = this.GetValueConverter();
            foreach (var enumValue in System.Enum.GetValues(typeof(T)))
            {
                // The converter gets null target type, parameter and culture, so it must accept
                // them. A null result becomes an empty caption.
                res.Add(new EnumLocHelperLocal<T>{ EnumValue = (T)enumValue, 
                    DisplayCaption = 
                        System.Convert.ToString(converter.Convert(enumValue, null, null, null))});
            }
            return res;
        }

        #endregion

        #region Private fields

        private List<EnumLocHelperLocal<T>> m_sourceCollection;

        #endregion
    }
}
