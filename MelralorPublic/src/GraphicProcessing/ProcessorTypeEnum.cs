/*
 * Explicitly numbered processor kinds, the type of IImageProcessor.ProcessorType.
 */
#region Using Directives


#endregion

namespace Melralor.Public.GraphicProcessing
{
    public enum ProcessorTypeEnum
    {
        NativeWPFDrawing=0,
        NativeWPFFullImg =1, 
        GDIPlus=2,
        GPUShader=3
    }
}
