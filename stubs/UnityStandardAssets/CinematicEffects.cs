// Stand-in for Unity's Standard Assets cinematic image effects: camera components that keep
// whether they are enabled and draw nothing.
namespace UnityStandardAssets.CinematicEffects
{
	public class Bloom : UnityEngine.MonoBehaviour { }
	public class AmbientOcclusion : UnityEngine.MonoBehaviour { }
	public class TonemappingColorGrading : UnityEngine.MonoBehaviour { }
	public class LensAberrations : UnityEngine.MonoBehaviour { }
}
