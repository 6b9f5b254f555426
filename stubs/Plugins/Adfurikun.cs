// Stand-ins for the ad plugin. The banner is not shown anywhere: AdfurikunUtility records the
// banner that addCustomSizeAd asks for and whether it shows. The rewarded video plays a blank ad at
// once, telling the object given to setMovieRewardSrcObject by messages.
using UnityEngine;

public class AdfurikunBannerAd
{
	public enum AndroidTransition { NOTHING }
}

public class AdfurikunUtility : MonoBehaviour
{
	public Rect banner;
	public bool showing;
	private bool added;

	public bool getInitFlag() {
		return added;
	}

	public void addCustomSizeAd(string appId, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool visible) {
		banner = new Rect(x, y, width, height);
		added = true;
	}

	public void showCustomSizeAd(int index) {
		showing = added;
	}

	public void hideCustomSizeAd(int index) {
		showing = false;
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	private GameObject srcObject;

	public void setMovieRewardSrcObject(GameObject obj) {
		srcObject = obj;
	}

	public void initializeMovieReward() {
	}

	/// <summary>
	/// Loads the next ad; a blank one is ready at once.
	/// </summary>
	public void reloadMovieReward() {
		srcObject.SendMessage("MovieRewardReady");
	}

	public void playMovieReward() {
		srcObject.SendMessage("MovieRewardStart");
		srcObject.SendMessage("MovieRewardFinish");
		srcObject.SendMessage("MovieRewardClose");
	}
}
