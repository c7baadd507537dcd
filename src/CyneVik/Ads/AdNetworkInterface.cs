namespace CyneVik.Ads {
	/// <summary>
	/// Contract each ad provider implements. Both callbacks default to null, so implementations
	/// must cope with callers omitting them.
	/// </summary>
	public interface AdNetworkInterface {
	////////////////////////////////////////////////////////////////////////////////
	bool	ShowRewarded(AdManager.MyCallbackDeligate _finishedCallback=null, AdManager.MyCallbackDeligate _canceledCallback=null);	// returns : true:Ad was showed. false:failed.
	bool	ShowFull(AdManager.MyCallbackDeligate _finishedCallback=null, AdManager.MyCallbackDeligate _canceledCallback=null);		// returns : true:Ad was showed. false:failed.
	bool	ShowBanner();	// returns : true:Ad was showed. false:failed.
	void	HideBanner();

	string	GetName();
	bool	IsReadyNetwork();
	////////////////////////////////////////////////////////////////////////////////
	}
}
