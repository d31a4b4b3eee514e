// Plain stand-in for the Tapjoy offer-wall API as called by src/ (not the SDK): the offer wall
// is a remote service, so no content is ever ready here.
namespace TapjoyUnity
{
    public class TJPlacement
    {
        private readonly string name;

        private TJPlacement(string name)
        {
            this.name = name;
        }

        public static TJPlacement CreatePlacement(string name)
        {
            return new TJPlacement(name);
        }

        public bool IsContentReady()
        {
            return false;
        }

        public void RequestContent()
        {
            UnityEngine.Debug.Log("Tapjoy placement '" + name + "': content requested (no offer wall here)");
        }

        public void ShowContent()
        {
            UnityEngine.Debug.Log("Tapjoy placement '" + name + "': nothing to show");
        }
    }
}

namespace Tapjoy
{
    /// <summary>Placeholder so that `using Tapjoy;` compiles; src/ uses nothing from this namespace.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
