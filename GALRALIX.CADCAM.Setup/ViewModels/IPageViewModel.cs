/*
 * Declares the single read-only Name that a page view model exposes.
 */
namespace GALRALIX.CADCAM.Setup.ViewModels
{
    interface IPageViewModel
    {
        string Name { get; }
    }
}
