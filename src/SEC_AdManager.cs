/*
 * Shows Unity Ads rewarded videos and grants a reward when a view finishes: free money adds
 * GameConstants.FreeMoneyForAd, and an action reward runs the supplied callback. Each request
 * stores its reward kind in a shared field that OnUnityAdsFinish reads, so a finished view pays
 * for the most recent request. An optional finished callback runs after any completed view.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SEC_AdManager : MonoBehaviour
{
	public static SEC_AdManager Instance;	
	public enum Reward { VIRTUALMONEY,RETRY,TRIALPREMIUM,ACTION }
	
	/// <summary>
	/// True when Unity Ads has an ad ready or the matching private flag is set.
	/// </summary>
	public bool AdAvailableFreeMoney{	
		get{return (Advertisement.IsReady() || m_AdAvailableFreeMoney);}	 
	}

	public bool AdAvailableContinue{	
		get{return (Advertisement.IsReady() || m_AdAvailableContinue);}			
	}

	private bool m_AdAvailableFreeMoney;	
	private bool m_AdAvailableContinue;

	private Reward m_CurrentReward;
	private System.Action m_RewardCallback;
	private System.Action m_FinishedCallback;

	void Awake(){
			Instance = this;
	}

	/// <summary>
	/// The finished callback is kept until the next completed view, of any reward type, and runs
	/// once then.
	/// </summary>
	public void ShowAdForVirtualMoney(System.Action _callback){
		m_FinishedCallback = _callback;
		ShowAdForVirtualMoney();
	}

	public void ShowAdForVirtualMoney()
	{
		m_CurrentReward = Reward.VIRTUALMONEY;
		// When no ad is ready nothing is shown, and a finished callback set by the overload stays
		// pending.
		if(Advertisement.IsReady())
			Advertisement.Show("rewardedVideo",new ShowOptions{resultCallback = OnUnityAdsFinish});
	}

	public void ShowAdForAction(System.Action reward)
	{
		// The callback is stored before the readiness check, so it is kept even when no ad is
		// shown, until the next request replaces it.
		m_RewardCallback = reward;
		if(Advertisement.IsReady())
		{
			m_CurrentReward = Reward.ACTION;
			Advertisement.Show("rewardedVideo",new ShowOptions{resultCallback = OnUnityAdsFinish});
		}
	}

	public void ShowAdForContinue(){
		if(Advertisement.IsReady())
		{	
			m_CurrentReward = Reward.RETRY;
			Advertisement.Show("rewardedVideo",new ShowOptions{resultCallback = OnUnityAdsFinish});
		}
	}

	public void OnUnityAdsFinish(ShowResult result){
	switch(result)
	{
		case ShowResult.Finished:
			Debug.Log("[UnityAds] Unity validated the view.");
			// A finished view first pays the reward for the current kind, then runs any pending
			// finished callback.
			if(m_CurrentReward == Reward.VIRTUALMONEY)
			{
				UserCollection.Instance.AddMoney(GameConstants.FreeMoneyForAd);
			}
			else if(m_CurrentReward == Reward.RETRY)
			{
				Debug.LogError("TODO : RETRY");
			}
			else if(m_CurrentReward == Reward.ACTION)
			{
				if(m_RewardCallback != null)
				{
					m_RewardCallback();
				}
			}
			if(m_FinishedCallback != null)
			{
				// Clearing the field before invoking means the callback runs once, and a new one
				// set from inside it is not wiped.
				System.Action finished = m_FinishedCallback;
				m_FinishedCallback = null;
				finished();
			}
			break;
		// Skipped and failed views give no reward and leave the stored callbacks in place.
		case ShowResult.Skipped:
			Debug.Log("[UnityAds] User Cancelled the view.");
			break;
		case ShowResult.Failed:
			Debug.Log("[UnityAds] Unity denied the view.");
			break;
		}
	}
}
