/*
 * Reads and writes one object of type T as XML at SettingsFileLocation through XmlSerializer.
 * LoadSettings returns default(T) when the file is missing or cannot be read; on a read failure it
 * renames the file with an ".error" suffix and passes both exceptions to GenericExceptionHandler.
 * StoreSettings first walks the object by reflection, setting private bool fields named
 * "...Specified" to true when their companion field holds a non-default value, then writes the
 * file, creating or truncating it, and marks it hidden. SettingsFileLocation must be set before
 * either call.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using Melralor.Diagnostics;

namespace Melralor.Public.Settings.Storage
{
    public abstract class SettingsStorageManagerBase<T>
    {

        protected SettingsStorageManagerBase() { }

        protected SettingsStorageManagerBase(string settingsFileLocation)
        {
            this.SettingsFileLocation = settingsFileLocation;
        }

        public string SettingsFileLocation { get; set; }

        /// <summary>
        /// Only a null location is rejected here; other bad paths fail later inside the file APIs.
        /// </summary>
        private void CheckInitialization()
        {
            if (this.SettingsFileLocation == null)
            {
                throw new ApplicationException("SettingsFileLocation not specified");
            }
        }

        public virtual T LoadSettings()
        {
            CheckInitialization();

            try
            {
                // A missing file is not an error: the try is left and default(T) is returned,
                // which is null for reference types.
                if (File.Exists(this.SettingsFileLocation))
                {
                    using (FileStream fileStream = new FileStream(this.SettingsFileLocation, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        return LoadFromFile(fileStream);
                    }
                }
            }
            catch(Exception e)
            {
                //move it somewhere
                try
                {
                    // An existing ".error" file is deleted first because File.Move throws when the
                    // destination exists, so the newest unreadable file replaces the previous one.
                    string newLocationStr = SettingsFileLocation + ".error";
                    if(File.Exists(newLocationStr))
                    {
                        File.Delete(newLocationStr);
                    }
                    File.Move(this.SettingsFileLocation, newLocationStr);
                }
                catch(Exception ee)
                {
                    // A failed rename is reported on its own; the load exception is still reported
                    // afterwards, and if HandleException returns, control falls through to
                    // default(T).
                    GenericExceptionHandler.HandleException(ee, false);
                }

                GenericExceptionHandler.HandleException(e, false);
            }

            return default(T);
        }

        public virtual void StoreSettings(T settingsObject, bool createFolderIfNotExists)
        {
            Melralor.Diagnostics.Debug.WarnIfThreadBackground();
            
            CheckInitialization();
            // Flags are set on the caller's object before the folder check, so they change even
            // when the early return below writes nothing.
            HandleSpecifiedFields(settingsObject);
            
            FileInfo settingsFile = new FileInfo(this.SettingsFileLocation);
            if (!settingsFile.Directory.Exists)
            {
                // With createFolderIfNotExists false and no folder, the method returns silently
                // without writing or reporting anything.
                if (createFolderIfNotExists)
                {
                    Directory.CreateDirectory(settingsFile.Directory.FullName);
                }
                else
                {
                    return;
                }
            }

            if (File.Exists(this.SettingsFileLocation))
            {
                // Truncate empties the existing file so a shorter XML does not leave trailing
                // bytes of the old content.
                using (FileStream fileStream = new FileStream(this.SettingsFileLocation, FileMode.Truncate, FileAccess.Write, FileShare.Read))
                {
                    StoreInFile(settingsObject, fileStream);
                    // Hidden is OR-ed into the current attributes so any other attributes the file
                    // has are kept.
                    File.SetAttributes(this.SettingsFileLocation, File.GetAttributes(this.SettingsFileLocation) | FileAttributes.Hidden);
                }
            }
            else
            {
                using (FileStream fileStream = new FileStream(this.SettingsFileLocation, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    StoreInFile(settingsObject, fileStream);
                    File.SetAttributes(this.SettingsFileLocation, File.GetAttributes(this.SettingsFileLocation) | FileAttributes.Hidden);
                }
            }
        }

        /// <summary>
        /// DTDs are prohibited and no resolver is set, so the document cannot pull in external
        /// entities; malformed XML makes Deserialize throw, which LoadSettings catches. Disposing
        /// the reader also closes the stream.
        /// </summary>
        protected T LoadFromFile(Stream stream)
        {
            using (TextReader tr = new StreamReader(stream))
            {
                XmlSerializer xs = new XmlSerializer(typeof(T));
                XmlTextReader xr = new XmlTextReader(tr);
                xr.WhitespaceHandling = WhitespaceHandling.Significant;
                xr.Normalization = true;
                xr.DtdProcessing = DtdProcessing.Prohibit;
                xr.XmlResolver = null;
                T retVal = (T)xs.Deserialize(xr);
                return retVal;
            }
        }

        private void StoreInFile(T settingsObject, Stream outputStream)
        {
            // Encoding.UTF8 writes a byte-order mark at the start of the file; disposing the
            // writer closes the stream passed in.
            using (TextWriter tw = new StreamWriter(outputStream, Encoding.UTF8))
            {
                XmlSerializer xs = new XmlSerializer(typeof(T));
                xs.Serialize(tw, settingsObject);
                tw.Flush();
            }
        }

        /// <summary>
        /// iterates recursively all fields
        /// </summary>
        /// <param name="obdzekt"></param>
        private void HandleSpecifiedFields(Object obdzekt)
        {
            const string SPECIFIED_SUFFIX = "Specified";
            if (obdzekt == null)
            {
                return;
            }

            Type objectType = obdzekt.GetType();
            if (objectType.IsArray)
            {
                foreach (Object child in (Array)obdzekt)
                {
                    HandleSpecifiedFields(child);
                }

                return;
            }

            // DeclaredOnly limits the walk to private and protected instance fields declared on
            // the runtime type itself, so fields declared in base classes are not visited.
            FieldInfo[] fields = objectType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo field in fields)
            {
                // A flag must be a primitive field, such as bool; enum, DateTime and other
                // non-class value-type fields are neither flags nor recursed into.
                if (field.FieldType.IsPrimitive)
                {
                    if (field.Name.EndsWith(SPECIFIED_SUFFIX))
                    {
                        // Example: "ratioSpecified" gives IndexOf 5 and the companion name
                        // "ratio"; IndexOf takes the first occurrence of the suffix.
                        String candNameOriginal = field.Name.Substring(0, field.Name.IndexOf(SPECIFIED_SUFFIX));

                        // If no companion field has that name, GetField returns null and the
                        // GetValue call on the next line throws NullReferenceException.
                        FieldInfo field2Higlight = objectType.GetField(candNameOriginal, BindingFlags.Instance | BindingFlags.NonPublic);
                        Object value = field2Higlight.GetValue(obdzekt);

                        // Flags are only ever set to true, never cleared, so a flag already true
                        // stays true even when its companion has returned to its default.
                        if (MarkSpecifiedValue(value))
                        {
                            field.SetValue(obdzekt, true);
                        }
                    }
                }
                else if (field.FieldType.IsClass)//recursive
                {
                    // Reference-typed fields, arrays included, are walked recursively; a null
                    // field value stops the recursion at the null check.
                    var fieldVal = field.GetValue(obdzekt);
                    HandleSpecifiedFields(fieldVal);
                }
            }
        }

        /// <summary>
        /// type converter, should have support for all serializable value types
        /// </summary>
        /// <param name="nonNullCandidate"></param>
        /// <returns></returns>
        private bool MarkSpecifiedValue(Object nonNullCandidate)
        {
            // Decides whether a companion value counts as set: null, zero, false or a type's
            // default counts as unset.
            if (nonNullCandidate == null)
            {
                return false;
            }

            // Enums, Double, Int64 and DateTime values count when they differ from their type's default.
            if (nonNullCandidate is Enum || nonNullCandidate is double || nonNullCandidate is long || nonNullCandidate is DateTime)
            {
                // Example: 0.0, 0L, DateTime.MinValue or an enum whose value is 0 each equal a
                // freshly created default, so they return false.
                return !nonNullCandidate.Equals(Activator.CreateInstance(nonNullCandidate.GetType()));
            }

            String typeName = nonNullCandidate.GetType().Name;
            switch (typeName)
            {
                case "Int32":
                    int intVal = (int)nonNullCandidate;
                    if (intVal != 0)
                    {
                        return true;
                    }

                    break;

                case "Single":
                    float flVal = (float)nonNullCandidate;
                    if (flVal != 0)
                    {
                        return true;
                    }
                    break;

                case "Boolean":
                    bool blnVal = (bool)nonNullCandidate;
                    if (blnVal != false)
                    {
                        return true;
                    }
                    break;

                default:
                    // Any other type, such as a non-null string or a decimal, throws here, and the
                    // exception propagates out of StoreSettings uncaught.
                    throw new ApplicationException(string.Format("Value type [{0}] is not currently handled by SettingStorageManager's value-type 'specified' helper method ", typeName));
            }

            return false;
        }
    } 
}
