// Stand-in for Unity's standard-assets Blur image effect: nothing is drawn, so its enabled flag is
// all there is.
namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.MonoBehaviour { }
}
