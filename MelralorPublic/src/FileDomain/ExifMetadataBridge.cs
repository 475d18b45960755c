/*
 * Serializable property bag for one image's metadata: dimensions, orientation, resolution, camera
 * and exposure details, thumbnail bytes, capture time and document summary text. Value-typed
 * fields are nullable and text fields are references, so an unset field stays null rather than
 * zero or empty. That lets callers tell missing metadata from a real zero value.
 */
using System;
using Melralor.Public.FileDomain;

namespace Melralor.Public.FileDomain
{
    /// <summary>
    /// Used to Abstract implementation
    /// </summary>
    [Serializable]
    public class ExifMetadataBridge
    {
        public ExifMetadataBridge() { }//used by xml dserializer

        public int? imageBinaryLenght { get; set; }// bin size in bytes

        #region Image Info
        public uint? Width { get; set; }
        public uint? Height { get; set; }
        public short? Orientation { get; set; }

        public decimal? HorizontalResolution { get; set; }
        public decimal? VerticalResolution { get; set; }
        #endregion

        #region Photo Info
        public string EquipmentManufacturer { get; set; }
        public string CameraModel { get; set; }
        public string CreationSoftware { get; set; }
        
        public ColorRepresentation? ColorRepresentation { get; set; }
        public decimal? ExposureTime { get; set; }
        /// <summary>
        /// Holds the array reference as assigned; the auto-property makes no copy of the bytes.
        /// </summary>
        public byte[] ThumbnailData { get; set; }
        public decimal? ExposureCompensation { get; set; }
        public decimal? LensAperture { get; set; }
        public decimal? FocalLength { get; set; }
        public ushort? IsoSpeed { get; set; }
        public FlashMode? FlashMode { get; set; }
        public ExposureMode? ExposureMode { get; set; }
        public WhiteBalanceMode? WhiteBalanceMode { get; set; }
        #endregion

        #region Time stamps
        /// <summary>
        /// Nullable, so a missing capture time stays null instead of falling back to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DateImageTaken { get; set; }
        #endregion

        #region Document summaries
        public string Title { get; set; }

        public string Authors { get; set; }

        public string Subject { get; set; }
        
        public string Comment { get; set; }

        public string Keywords { get; set; }
        #endregion
    }
}
