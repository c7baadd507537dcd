// Stand-in for the ad network service: always ready, logs the ad it shows and reports it finished.
using UnityEngine;

namespace CyneVik.Ads {
	public class LogAdNetwork : MonoBehaviour, AdNetworkInterface {
		public bool ShowRewarded(AdManager.MyCallbackDeligate _finishedCallback=null, AdManager.MyCallbackDeligate _canceledCallback=null) {
			return Show("rewarded", _finishedCallback);
		}

		public bool ShowFull(AdManager.MyCallbackDeligate _finishedCallback=null, AdManager.MyCallbackDeligate _canceledCallback=null) {
			return Show("full-screen", _finishedCallback);
		}

		public bool ShowBanner() {
			Debug.Log("Ad shown: banner");
			return true;
		}

		public void HideBanner() {
		}

		public string GetName() {
			return "LogAdNetwork";
		}

		public bool IsReadyNetwork() {
			return true;
		}

		bool Show(string kind, AdManager.MyCallbackDeligate _finishedCallback) {
			Debug.Log("Ad shown: " + kind);
			if (_finishedCallback != null)
				_finishedCallback();
			return true;
		}
	}
}
