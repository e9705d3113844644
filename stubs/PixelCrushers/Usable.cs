// Plain stand-in for the Pixel Crushers Dialogue System: only the Usable component type.
namespace PixelCrushers.DialogueSystem
{
    public class Usable : UnityEngine.MonoBehaviour
    {
    }
}
