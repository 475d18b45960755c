/*
 * Maps lowercase file extensions, leading dot included, to format descriptors and answers
 * questions about file names from that map. The map is built lazily on first use from the four
 * built-in formats, and the extension list is then built lazily from the map's keys.
 * GetImplementation, GetMIME, IsFileASupportedImage and IsExtensionSupported all resolve through
 * this shared static state. GetFirstSupportedImageLFS walks folders depth-first, and
 * GetFileTypesFilterString builds a file-dialog filter from the same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melralor.Diagnostics;
using System.IO;

namespace Melralor.Public.FileDomain.FileFormat
{
    //NOTE: This is related to files & file headers ONLY. Nothing related to encoding
    //if file is not recognized it is not supported

    public class FileFormatManager
    {
        /*MIME details http://httpd.apache.org/docs/2.4/mod/mod_mime.html*/
        static Hashtable fileFormatImplementationMap;
        /// <summary>
        /// Cached list of the map's keys; stays null until BuiltInSupportedExtWLD is first read.
        /// </summary>
        static List<string> builtInSupportedExtWLD;

        /// <summary>
        /// Returns the cached list itself, not a copy, so a caller that modifies it changes what
        /// every later lookup sees.
        /// </summary>
        public static List<string> AllBuiltInSupportedExtWLD()
        {
            return BuiltInSupportedExtWLD;
        }

        /// <summary>
        /// Keys are strings such as ".jpg"; values are the IFileFormat instances that listed them.
        /// </summary>
        static Hashtable FileFormatImplementationMap
        { 
            get 
            {
                if (fileFormatImplementationMap == null)
                {
                    fileFormatImplementationMap = GenerateFileFormatImplementationMap();
                }
                return fileFormatImplementationMap;
            }
        }

        static List<string> BuiltInSupportedExtWLD
        {
            get
            {
                if (builtInSupportedExtWLD == null)
                {
                    builtInSupportedExtWLD = GenerateBuiltInSupportedExtWLD();
                }
                return builtInSupportedExtWLD;
            }
        }

        /// <summary>
        /// Copies the map's keys into a list in Hashtable enumeration order, not in the order the
        /// formats were added.
        /// </summary>
        private static List<string> GenerateBuiltInSupportedExtWLD()
        {
            List<string> res = new List<string>();

            foreach (string ext in FileFormatImplementationMap.Keys)
            {
                if (!res.Contains(ext))
                {
                    res.Add(ext);
                }
                else
                {
                    //collision in mapping
                    throw new ApplicationException("There is more than one extension with the same name");
                }
            }
            return res;
        }

        /// <param name="filePathGeneric">file name, absolute or relative</param>
        public static IFileFormat GetImplementation(string filePathGeneric)
        {
            // Example: "C:\pics\a.JPG" gives ".jpg", which maps to the shared JpegFileFormat; an
            // extension not in the map gives null from the Hashtable indexer.
            string fileExt = GetGenericFileNameExtensionWLD(filePathGeneric);
            // Needed because the Hashtable indexer throws on a null key, and a name without a dot
            // yields null here.
            if (string.IsNullOrEmpty(fileExt))
            {
                return null;
            }
            return FileFormatImplementationMap[fileExt] as IFileFormat;
        }

        /// <summary>
        /// One instance per format is shared by all the extensions it lists, so ".jpg" and ".jpeg"
        /// map to the same JpegFileFormat object. Hashtable.Add throws ArgumentException if two
        /// formats list the same extension.
        /// </summary>
        private static Hashtable GenerateFileFormatImplementationMap()
        {
            #region generate list of spupported file formats
            List<IFileFormat> res = new List<IFileFormat>();

            //add supported
            res.Add(new GifFileFormat());
            res.Add(new PngFileFormat());
            res.Add(new BmpFileFormat());
            res.Add(new JpegFileFormat());
            #endregion

            Hashtable ht = new Hashtable();
            foreach (IFileFormat ff in res)
            {
                foreach (string ext in ff.GetFileExtensionListWLD())
                {
                    ht.Add(ext, ff);
                }
            }

            return ht;
        }

        public static string GetMIME(string fileName)
        {
            string ext = GetGenericFileNameExtensionWLD(fileName);
            // The support check runs first, so a name with no dot or an unknown extension returns
            // null before the map is indexed with a null key.
            if (!IsFileASupportedImage(fileName))
            {
                return null;
            }
            IFileFormat fileFormat = FileFormatImplementationMap[ext] as IFileFormat;
            if (fileFormat != null)
            {
                return fileFormat.Mime;
            }
            else
            {
                return null;
            }
        }
        #region helpers
        /// <summary>
        /// Takes everything from the last dot to the end and lowercases it. For example,
        /// "archive.tar.gz" gives ".gz", "a.PNG" gives ".png", and a name with no dot gives null. A
        /// null argument throws.
        /// </summary>
        public static string GetGenericFileNameExtensionWLD(string lfsFileNameOrFullPath)
        {
            string res = null;
            int indxLastDot = lfsFileNameOrFullPath.LastIndexOf('.');
            if (indxLastDot != -1)
            {
                res = lfsFileNameOrFullPath.Substring(indxLastDot);
                res = res.ToLower();
                return res;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the text before the last dot, including any directory part, e.g. "C:\x\a.b.jpg"
        /// gives "C:\x\a.b"; null when there is no dot.
        /// </summary>
        public static string GetGenericFileName(string lfsFileNameOrFullPath)
        {
            string res = null;
            int indxLastDot = lfsFileNameOrFullPath.LastIndexOf('.');
            if (indxLastDot != -1)
            {
                res = lfsFileNameOrFullPath.Substring(0, indxLastDot);
                return res;
            }
            else
            {
                return null;
            }
        }

        #endregion


        /// <summary>
        /// A null or empty name returns false early. Otherwise the extension, possibly null, is
        /// looked up in the cached list, where Contains(null) simply returns false.
        /// </summary>
        public static bool IsFileASupportedImage(string fileNameOrFullPath)
        {
            if (string.IsNullOrEmpty(fileNameOrFullPath))
            {
                return false;
            }
            string fileExt = GetGenericFileNameExtensionWLD(fileNameOrFullPath);

            if(AllBuiltInSupportedExtWLD().Contains(fileExt))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Depth-first search: files in the folder are checked first, in the order GetFiles returns
        /// them, then each subfolder is searched recursively. The first match at any depth wins.
        /// Errors reading a folder go to GenericExceptionHandler without a dialog and the walk
        /// continues, so an unreadable folder is skipped rather than ending the search.
        /// </summary>
        public static string GetFirstSupportedImageLFS(string rootContainerPath)
        {
            if (string.IsNullOrEmpty(rootContainerPath))
            {
                return null;
            }
  
            System.IO.FileInfo[] fileInfos = null;
            //------sub(files)
            try
            {
                 fileInfos = new System.IO.DirectoryInfo(rootContainerPath).GetFiles();

                 foreach (System.IO.FileInfo fi in fileInfos)
                 {
                     if (IsFileASupportedImage(fi.FullName))
                     {
                         return fi.FullName;
                     }
                 }
            }
            catch (Exception ex)
            {
                GenericExceptionHandler.HandleException(ex, false);
            }

            #region sub dirs
            System.IO.DirectoryInfo[] subDirs = null;
            try
            {
                subDirs = new System.IO.DirectoryInfo(rootContainerPath).GetDirectories("*.*", System.IO.SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                GenericExceptionHandler.HandleException(ex, false);
            }

            if (subDirs != null)
            {
                foreach (System.IO.DirectoryInfo substr in subDirs)
                {
                    string res = GetFirstSupportedImageLFS(substr.FullName);
                    if (res != null)
                    {
                        return res;
                    }
                }
            }

            #endregion

            return null;
        }

        public static string GetFileTypesFilterString(IFileFormat defaultFileFormat)
        {
            // The default format's first extension becomes the first filter entry; for JPEG that
            // is ".jpg".
            string defaultExt = defaultFileFormat.GetFileExtensionListWLD()[0];
            string res = "";
            // Each entry has the form "label|pattern|", e.g. "jpg|*.jpg|"; the closing "All
            // files|*.*" ends the string without a trailing bar.
            res += string.Format("{0}|*{1}|", defaultExt.TrimStart(new char[] { '.' }), defaultExt); ;
            foreach (string ext in FileFormatManager.AllBuiltInSupportedExtWLD()) {
                // Only the default extension itself is skipped, so for JPEG a separate ".jpeg"
                // entry still follows "jpg".
                if (ext != defaultExt)
                {
                    res += string.Format("{0}|*{1}|", ext.TrimStart(new char[] { '.' }), ext);
                }
            }

            res += "All files|*.*";
            return res;
        }


        /// <summary>
        /// Expects the leading dot, as stored in the map: ".PNG" is lowercased and accepted, while
        /// "png" is rejected.
        /// </summary>
        public static bool IsExtensionSupported(string extension)
        {
            if (string.IsNullOrEmpty(extension))
            {
                return false;
            }
            if (FileFormatManager.AllBuiltInSupportedExtWLD().Contains(extension.ToLower()))
            {
                return true;
            }
            return false;
        }
    }
}
