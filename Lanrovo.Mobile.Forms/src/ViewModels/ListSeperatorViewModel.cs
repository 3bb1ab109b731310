/*
 * Holds no state or behaviour; its only member is an empty parameterless constructor.
 */
namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ListSeperatorViewModel
    {
        public ListSeperatorViewModel()
        {
        }
    }
}
