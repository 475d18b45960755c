/*
 * Tests the lookups used to classify files and to restore stored setting values. Image support and
 * MIME type come from the file extension alone, and stored text converts back to plain, nullable
 * and enum property types.
 */
using Melralor.Public.FileDomain;
using Melralor.Public.FileDomain.FileFormat;
using Melralor.Public.TypeConversion;
using Xunit;

namespace Tests
{
    public class ConversionTests
    {
        [Fact]
        public void FileFormatsAreKnownByTheirExtensionOnly()
        {
            Assert.True(FileFormatManager.IsFileASupportedImage("Photo.JPG"));
            Assert.False(FileFormatManager.IsFileASupportedImage("notes.txt"));
            Assert.False(FileFormatManager.IsFileASupportedImage("no-extension"));
            // Only the last extension of "a.b.png" counts. An unknown extension yields null rather
            // than a default type.
            Assert.Equal("image/png", FileFormatManager.GetMIME("a.b.png"));
            Assert.Null(FileFormatManager.GetMIME("notes.txt"));
        }

        [Fact]
        public void StoredSettingTextsConvertBackToTheirPropertyTypes()
        {
            Assert.Equal(70, NullableTypeConverter.ChangeType("70", typeof(int)));
            Assert.Equal(true, NullableTypeConverter.ChangeType("True", typeof(bool?)));
            Assert.Null(NullableTypeConverter.ChangeType(null, typeof(int?)));
            Assert.Equal(FlashMode.FlashDidNotFire, NullableTypeConverter.ChangeType("FlashDidNotFire", typeof(FlashMode?)));
        }
    }
}
