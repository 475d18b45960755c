/*
 * User control for choosing the resolution used when uploading to a remote data source. When its
 * DataContext becomes an IRemoteDataSource, it reads UploadLongerDimResPx and selects the matching
 * entry in the COMBO_IMG_TARGET_SIZE combo box found in mainCtrl's template. A value of 0 selects
 * the original-size entry; a value not in the list selects the custom entry and puts the value,
 * clamped to 100–5000, into TXT_CUSTOM_RESOLUTION; a listed value leaves the selection as is. The
 * resolution list is static and shared, a key filter limits the custom text box to digits and
 * editing keys, and IntegerMultiplierConverter scales an integer by a decimal parameter for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melralor.Public.Common;

namespace Melralor.Public.DataSource
{
	/// <summary>
	/// Interaction logic for Upload2RemoteDSParams.xaml
	/// </summary>
	public partial class Upload2RemoteDSParams : UserControl
	{
	    public Upload2RemoteDSParams()
		{
			InitializeComponent();

			// Hooked in the constructor so the preselection runs each time the DataContext is
			// replaced.
			this.DataContextChanged +=  Upload2RemoteDSParams_DataContextChanged;
		}

	    void Upload2RemoteDSParams_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	    {
            // A null or non-remote DataContext leaves the controls untouched.
            var iRemoteDataSrc = e.NewValue as IRemoteDataSource;
	        if (iRemoteDataSrc != null)
	        {
                // Zero means original size, matched by the list entry whose LongerDimResPx is 0.
                if (iRemoteDataSrc.UploadLongerDimResPx == 0)
                {
                    var originalRes =
                        availableResOptions.Where(res => (res.LongerDimResPx == 0)).FirstOrDefault();

                    if (originalRes != null)
                    {
                        // The combo box is looked up in the template once and cached; if the
                        // template lacks it, the field stays null and the selection is skipped.
                        if (cmbAvailableRes == null)
                        {
                            this.cmbAvailableRes =
                                this.FindMetadataEditCtrl<ComboBox>("COMBO_IMG_TARGET_SIZE");
                        }
                        if (cmbAvailableRes != null)
                        {
                            cmbAvailableRes.SelectedValue = originalRes.LongerDimResPx;
                        }
                    }
                }
                else
                {
                    var res =
                        availableResOptions.Where(res1 => res1.LongerDimResPx == iRemoteDataSrc.UploadLongerDimResPx).FirstOrDefault();

                    // No listed entry matches, so the custom entry is used. Example: 1600 selects
                    // the custom entry through its LongerDimResPx of 1920 and writes "1600" to the
                    // text box; 50 would be written as 100 and 8000 as 5000.
                    if (res == null)
                    {
                        var customRes = availableResOptions.Where(res1 => res1.IsCustomRes).FirstOrDefault();
                        int customResLongerDim = iRemoteDataSrc.UploadLongerDimResPx;
                        if (customResLongerDim < 100)
                        {
                            customResLongerDim = 100;
                        }
                        if (customResLongerDim > 5000)
                        {
                            customResLongerDim = 5000;
                        }
                        if (customRes != null)
                        {
                            if (cmbAvailableRes == null)
                            {
                                this.cmbAvailableRes =
                                    this.FindMetadataEditCtrl<ComboBox>("COMBO_IMG_TARGET_SIZE");
                            }
                            if (cmbAvailableRes != null)
                            {
                                cmbAvailableRes.SelectedValue = customRes.LongerDimResPx;

                                var txtCustomRes =
                                    this.FindMetadataEditCtrl<TextBox>("TXT_CUSTOM_RESOLUTION");

                                if (txtCustomRes != null)
                                {
                                    txtCustomRes.Text =customResLongerDim.ToString();
                                }
                            }
                        }
                    }
                }

	        }

	    }

        /// <summary>
        /// ApplyTemplate runs first so the template's named parts exist before FindName; a missing
        /// name or a control of another type yields null.
        /// </summary>
        private T FindMetadataEditCtrl<T>(string elementName) where T: FrameworkElement
        {
            mainCtrl.ApplyTemplate();
			var result = mainCtrl.Template.FindName(elementName, mainCtrl) as T;

            return result;
        }

		/// <summary>
		/// Static, so every control instance shares these entries. The Original entry uses 0,
		/// matching the upload value for full size, and 1920 is the value SelectedValue receives
		/// when the custom entry is chosen.
		/// </summary>
		private static List<ResolutionEntry > availableResOptions = new List<ResolutionEntry>
		                                                           	{
		                                                           		new ResolutionEntry
		                                                           			{
		                                                           				ResName =
		                                                           					ZenviMex.Properties.
		                                                           					Resources.
		                                                           					ImgSize_PostStamp,
		                                                           				LongerDimResPx =
		                                                           					320
		                                                           			},
		                                                           		new ResolutionEntry
		                                                           			{
		                                                           				ResName =
		                                                           					ZenviMex.Properties.Resources.ImgSize_PALDVD,
		                                                           				LongerDimResPx =
		                                                           					720
		                                                           			},
		                                                           		new ResolutionEntry
		                                                           			{
		                                                           				ResName =
		                                                           					ZenviMex.Properties.Resources.ImgSize_HDPlus,
		                                                           				LongerDimResPx =
		                                                           					2048
		                                                           			},
		                                                           		new ResolutionEntry
		                                                           			{
		                                                           				ResName =
		                                                           					ZenviMex.Properties.Resources.ImgSize_Original,
		                                                           				LongerDimResPx =
		                                                           					0,
		                                                           				IsOriginal = true
		                                                           			},
		                                                           		new ResolutionEntry
		                                                           			{
		                                                           				ResName =
		                                                           					ZenviMex.Properties.Resources.ImgSize_Custom,
		                                                           				LongerDimResPx =
		                                                           					1920,
		                                                           				IsCustomRes = true
		                                                           			}

		                                                           	};

        /// <summary>
        /// Exposes the shared static list for binding.
        /// </summary>
        public List<ResolutionEntry> AvailableResOptions
		{
			get { return availableResOptions; }
		}

		/// <summary>
		/// Lets through top-row and numpad digits plus Return, Delete, Escape, Backspace and Tab;
		/// any other key is marked handled so the text box never receives it.
		/// </summary>
		private void TXT_CUSTOM_RESOLUTION_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if ((e.Key == Key.D0) ||
				(e.Key == Key.D1) ||
				(e.Key == Key.D2) ||
				(e.Key == Key.D3) ||
				(e.Key == Key.D4) ||
				(e.Key == Key.D5) ||
				(e.Key == Key.D6) ||
				(e.Key == Key.D7) ||
				(e.Key == Key.D8) ||
				(e.Key == Key.D8) ||
				(e.Key == Key.D9) ||
				(e.Key == Key.NumPad0) ||
				(e.Key == Key.NumPad1) ||
				(e.Key == Key.NumPad2) ||
				(e.Key == Key.NumPad3) ||
				(e.Key == Key.NumPad4) ||
				(e.Key == Key.NumPad5) ||
				(e.Key == Key.NumPad6) ||
				(e.Key == Key.NumPad7) ||
				(e.Key == Key.NumPad8) ||
				(e.Key == Key.NumPad9) ||
				(e.Key == Key.Return) ||
				(e.Key == Key.Delete) ||
				(e.Key == Key.Escape) ||
				(e.Key == Key.Back) ||
				(e.Key == Key.Tab))
			{
				return;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Cached template combo box, filled on first need by the DataContext handler.
		/// </summary>
		private ComboBox cmbAvailableRes;
	}

	/// <summary>
	/// Bindable list entry: ResName and LongerDimResPx raise change notifications, while the two
	/// flags do not.
	/// </summary>
	public class ResolutionEntry : DataEntityBase
	{
		private string resName;
		private int longerDimResPx;

		public string ResName
		{
			get
			{
				return resName;
			}
			set
			{
				if (resName != value)
				{
					resName = value;
					this.OnPropertyChanged("ResName");
				}
			}
		}

		public bool IsCustomRes { get; set; }

		public bool IsOriginal { get; set; }

		public int LongerDimResPx
		{
			get
			{
				return longerDimResPx;
			}
			set
			{
				if (longerDimResPx != value)
				{
					longerDimResPx = value;
					this.OnPropertyChanged("LongerDimResPx");
				}
			}
		}
	}

	/// <summary>
	/// Converts an integer to text scaled by a decimal parameter, truncating the product toward
	/// zero. Examples: 1920 with "0.5" gives "960", and 333 with "0.5" gives 166.5 and then "166".
	/// A parameter that is missing or not a number returns the value unchanged as text.
	/// </summary>
	public class IntegerMultiplierConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value,
			Type targetType,
			object parameter,
			CultureInfo culture)
		{
            CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                // The thread culture is switched to invariant so decimal.TryParse reads "0.5" with
                // a dot whatever the user's culture; finally restores it on every exit path.
                System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                if (value == null)
                {
                    return null;
                }

                var valInt = System.Convert.ToInt32(value);

                // Zero returns "0" without reading the parameter.
                if (valInt == 0)
                {
                    return "0";
                }

                decimal divisor = 0;

                if (decimal.TryParse(parameter as string, out divisor))
                {
                    var res = valInt * divisor;

                    // A product outside int range throws OverflowException, which the catch turns
                    // into null, as it does for a value that cannot convert to Int32.
                    var resInt = (int)res;

                    return resInt.ToString();
                }
                else
                {
                    return valInt.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = savedCulture;
            }
		}

		/// <summary>
		/// One-way only; converting back throws.
		/// </summary>
		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
