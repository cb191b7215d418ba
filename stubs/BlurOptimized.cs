// Stand-in for Unity Standard Assets' BlurOptimized camera effect: an empty behaviour, nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
