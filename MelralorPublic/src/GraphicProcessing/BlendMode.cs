/*
 * Names thirteen blend modes (NORMAL is 0, HARDLIGHT is 12), the type of
 * IImageProcessor.BlendMode.
 */
#region Using Directives


#endregion

namespace Melralor.Public.GraphicProcessing
{
    public enum BlendMode
    {
        NORMAL, 
		LIGHTEN, 
		DARKEN, 
		MULTIPLY, 
		PINLIGHT, 
		EXCLUSION, 
		SOFTLIGHT, 
		SCREEN, 
		DIFFERENCE, 
		OVERLAY, 
		COLORBURN, 
		COLORDODGE,
        HARDLIGHT
    }
}
