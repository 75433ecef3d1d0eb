/*
 * Defines two project commands, loadText (0) and hideMe (1).
 */
namespace BralaNex.Project
{
    public enum ProjectCommand
    {
        loadText,
        hideMe
    }
}
