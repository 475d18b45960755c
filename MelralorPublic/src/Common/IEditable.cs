/*
 * Commands that delete or edit a single item, exposed for binding.
 */
using System.Windows.Input;

namespace Melralor.Public.Common
{
    public interface IEditable
    {
        ICommand DeleteThisItemCommand { get; }
        ICommand EditThisItemCommand { get; }
    }
}
