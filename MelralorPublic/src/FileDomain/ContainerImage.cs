/*
 * Image subtype that adds a settable integer sequence ID. Both constructors pass their arguments
 * straight to the matching Image constructors, so name, location, format and hash are set just as
 * Image sets them.
 */
using Melralor.Public.FileDomain.FileFormat;

namespace Melralor.Public.FileDomain
{
        public class ContainerImage : Image
        {
            public ContainerImage(string absoluteLocation)
                : base(absoluteLocation)
            {
            }

            public ContainerImage(
                string fileName, 
                string absoluteLocation, 
                string containerLocation,
                string commonCntHash)
                : base(fileName, absoluteLocation, containerLocation, commonCntHash)
            {
            }

            public int ContainerSymbolVirtSeqID { get; set; }
        }
}
