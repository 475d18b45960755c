/*
 * Pairs an edit plugin's host window with the window that owns it.
 */
using System.Windows;
namespace Melralor.Public.GraphicProcessing
{
    public class EditPluginHostWndAndOwner
    {
        public Window OwnerWindow { get; set; }
        public Window EditPluginHostWnd { get; set; }
    }
}
