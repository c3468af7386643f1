// Stand-in for Unity's Standard Assets image effects: the camera's blur and overlay hold their settings;
// nothing is drawn.
namespace UnityStandardAssets.ImageEffects {
	public class BlurOptimized : UnityEngine.Behaviour {
		public float blurSize;
	}

	public class ScreenOverlay : UnityEngine.Behaviour { }
}
