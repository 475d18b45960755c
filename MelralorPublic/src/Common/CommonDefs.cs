/*
 * Central source of file-system locations and numeric defaults for the application. Paths are
 * built by joining names with backslashes onto two roots, each resolved once and cached. Settings,
 * databases, temp files, diagnostics and custom task definitions sit under a per-user Melralor
 * folder in local application data. Plugins and built-in task definitions sit under the
 * executable's own folder. The remaining constants set thumbnail, JPEG, warning and slideshow
 * defaults.
 */
using System;
using System.IO;
using System.Diagnostics;


namespace Melralor.Public.Common
{
	public static class CommonDefs
	{
		#region Paths

		/// <summary>
		/// Lazy caches for the two roots; null means not yet resolved.
		/// </summary>
		private static string application_internal_root_folder;
		private static string application_exec_folder;
		private const  string PLUGIN_FOLDER_NAME = "Plugins";
		private const string TASK_DEFINITIONS_DIR = "TaskDefs";


		public const string DATASOURCE_PLUGIN_DIR = "DataSource";
		public const string IMAGEFILTER_PLUGIN_DIR = "ImageProcessing";

		/// <summary>
		/// Example: an executable in D:\App gives D:\App\Plugins; the DataSource and
		/// ImageProcessing names are not joined to this root in this class.
		/// </summary>
		public static string PLUGIN_ROOT_DIR
		{
			get
			{ return APPLICATION_EXEC_FOLDER + "\\" + PLUGIN_FOLDER_NAME; }
		}

		public const string CONTAINER_SETTINGS_FILE_NAME = "pxSettings.xml";
		private const string MELRALOR_FOLDER_NAME = "Melralor";
		private const string TEMP_FOLDER_NAME = "Temp";
		private const string DEBUG_FOLDER_NAME = "Diagnostics";

		private const string GLOBAL_SETTINGS_FILE_NAME = "globalSettings.xml";
		private const string COMMON_CONTAINER_SETTINGS_FOLDER = "SettingsCommonRepos";
		private const string COMMON_CONTAINER_DB_STORE_FOLDER = "Databases";


		public static string GLOBAL_SETTINGS_FILE_LOCATION
		{
			get
			{ return APPLICATION_INTERNAL_ROOT_FOLDER + "\\" + GLOBAL_SETTINGS_FILE_NAME; }
		}

		public static string COMMON_CONTAINER_SETTINGS_STORE_LOCATION
		{
			get
			{ return APPLICATION_INTERNAL_ROOT_FOLDER + "\\" + COMMON_CONTAINER_SETTINGS_FOLDER; }
		}
		public static string COMMON_CONTAINER_DB_STORE_LOCATION
		{
			get
			{ return APPLICATION_INTERNAL_ROOT_FOLDER + "\\" + COMMON_CONTAINER_DB_STORE_FOLDER; }
		}
		
		public static string COMMON_TEMP_FOLDER_LOCATION
		{
			get
			{ return APPLICATION_INTERNAL_ROOT_FOLDER + "\\" + TEMP_FOLDER_NAME; }
		}

		public static string CUSTOM_TASK_DEFINITIONS_FOLDER_LOCATION
		{ get { return APPLICATION_INTERNAL_ROOT_FOLDER + "\\" + TASK_DEFINITIONS_DIR; } }

		public static string CRASH_DUMP_FOLDER_LOCATION
		{ get { return APPLICATION_INTERNAL_ROOT_FOLDER + "\\" + DEBUG_FOLDER_NAME; } }
		

		/// <summary>
		/// Uses the same folder name as the custom location but is rooted at the executable folder,
		/// so built-in and user task definitions stay apart.
		/// </summary>
		public static string BUILTIN_TASK_DEFINITIONS_FOLDER_LOCATION
		{ get { return APPLICATION_EXEC_FOLDER + "\\" + TASK_DEFINITIONS_DIR; } }


		#endregion

		#region Paths
		/// <summary>
		/// Resolved on first access and kept in the field; no lock guards this, so concurrent first
		/// reads may each compute the same value.
		/// </summary>
		private static string APPLICATION_INTERNAL_ROOT_FOLDER
		{
			get
			{
				if (application_internal_root_folder == null)
				{
					application_internal_root_folder = GetApplicationInternalRootFolder();
				}

				return application_internal_root_folder;
			}
		}

		private  static string APPLICATION_EXEC_FOLDER
		{
			get{
				if (application_exec_folder == null)
				{
					application_exec_folder = GetApplicationExecutableDir();
				}
				return application_exec_folder;
			}
		}

		private static string GetApplicationInternalRootFolder()
		{
			// Result is the local application data folder plus Melralor; the folder is not created
			// here.
			string localApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
			string appDataFolderPath = localApplicationData + "\\" + MELRALOR_FOLDER_NAME;

			return appDataFolderPath;
		}

		private static string GetApplicationExecutableDir()
		{
			// MainModule.FileName is the full path of the running executable; FileInfo.Directory
			// drops the file name to leave its folder.
			string exeFolder = Process.GetCurrentProcess().MainModule.FileName;
				FileInfo fileInfo = new FileInfo(exeFolder);
				return fileInfo.Directory.FullName;
		}

		



		#endregion

		#region Settings

		//Thumbnail and default page constants

		public const int DEF_THUMB_IN_MEMORY_DECODE_WIDTH = 124;
		/// <summary>
		/// Allowed range for the thumbnail decode width; the default of 124 lies inside it.
		/// </summary>
		public const int MIN_THUMB_IN_MEMORY_DECODE_WIDTH = 100;
		public const int MAX_THUMB_IN_MEMORY_DECODE_WIDTH = 280;
		public const int DEF_THUMB_MARGIN = 8;
		public const int DEF_ENCODER_JPEG_QUALITY = 85;

		/// <summary>
		/// Only thresholds are defined here; nothing in this class compares counts or heights
		/// against them.
		/// </summary>
		public const int SUBCONTAINER_COUNT_WARN_LEVEL = 1400;
		public const int SUBCONTAINER_PANEL_HEIGHT_WARN_LEVEL = 15000;

		public const int SLIDESHOW_DEFAULT_INTERVAL = 8; // seconds
		#endregion
	}
}
