/*
 * Declares callback signatures for selecting and deselecting a Usable.
 */
namespace PixelCrushers.DialogueSystem
{
    public delegate void DeselectedUsableObjectDelegate(Usable usable);

    public delegate void SelectedUsableObjectDelegate(Usable usable);
}
