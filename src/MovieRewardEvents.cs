using UnityEngine;

/// <summary>
/// Sits on the AdfurikunMovieRewardUtility object, which Master hands to the plugin as the target
/// of its reward-video messages, and passes each one on to Master.
/// </summary>
public class MovieRewardEvents : MonoBehaviour {
	private Master getMaster() {
		return GameObject.FindGameObjectWithTag("Master").GetComponent<Master>();
	}

	void MovieRewardReady() {
		getMaster().setAdfurikunInitFlag();
	}

	void MovieRewardStart() {
		getMaster().adsInit();
	}

	void MovieRewardFinish() {
		getMaster().setAdsReward();
	}

	void MovieRewardClose() {
		getMaster().adsEnd();
	}
}
