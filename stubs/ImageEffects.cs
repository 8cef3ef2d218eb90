// Stand-in for the standard image effects, a renderer that is not rebuilt here: the effect is only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour
	{
	}
}
