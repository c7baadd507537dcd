using UnityEngine;

namespace CyneVik.Ads {
	/// <summary>
	/// Shows ads through the first ready AdNetworkInterface on this object that shows them.
	/// </summary>
	public class AdManager : MonoBehaviour {
		public delegate void MyCallbackDeligate();

		public static AdManager Instance;

		void Awake () {
			Instance = this;
		}

		public bool ShowFull(MyCallbackDeligate _finishedCallback, MyCallbackDeligate _canceledCallback) {
			return Show(false, _finishedCallback, _canceledCallback);
		}

		public bool ShowRewarded(MyCallbackDeligate _finishedCallback, MyCallbackDeligate _canceledCallback) {
			return Show(true, _finishedCallback, _canceledCallback);
		}

		// returns : true:Ad was showed. false:no network showed it, and _canceledCallback was called.
		bool Show(bool rewarded, MyCallbackDeligate _finishedCallback, MyCallbackDeligate _canceledCallback) {
			foreach (AdNetworkInterface network in GetComponents<AdNetworkInterface>()) {
				if (network.IsReadyNetwork() && (rewarded ? network.ShowRewarded(_finishedCallback, _canceledCallback) : network.ShowFull(_finishedCallback, _canceledCallback)))
					return true;
			}
			if (_canceledCallback != null)
				_canceledCallback();
			return false;
		}
	}
}
