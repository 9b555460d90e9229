/*
 * Builds a reward pool with one entry per inspector-listed unlockable; GetRandomReward picks one
 * uniformly and ObtainReward gives its money and unlockable to the player. A separate weighted
 * roll over reward types uses cumulative steps built from rewardWeights.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryManager : MonoBehaviour {

	private static object _lock = new object();
	private List<Reward> rewardList = new List<Reward>();
	private Dictionary<RewardType, int> rewardWeights;
	private Dictionary<RewardType, float> rewardSteps;
	private int sum;
	public List<Unlockable> unlockables;
	public static LotteryManager _instance;


	public void Awake() {
		InitRewardList ();
	}

	public void InitRewardList(){
		this.rewardList.Clear();

		foreach (Unlockable eachUnlockable in unlockables) {
			this.rewardList.Add(new Reward(new UnlockableInCollection(eachUnlockable.ItemRealId)));
		}
	}

	/// <summary>
	/// Each type's step is the running total of the earlier weights' shares. Example: weights A=1
	/// and B=3 give sum 4, so A sits at 0 and B at 0.25.
	/// </summary>
	private void ProcessRewardSteps() {
		this.rewardSteps = new Dictionary<RewardType, float>();
		this.sum = 0;
		foreach(KeyValuePair<RewardType, int> element in this.rewardWeights) {
			this.sum += element.Value;
		}
		float previousStep = 0;
		foreach(KeyValuePair<RewardType, int> element in this.rewardWeights) {
			this.rewardSteps.Add(element.Key, previousStep);
			previousStep += (float)element.Value/(float)this.sum;
		}
	}
	public RewardType GetRandomRewardType(){
		System.DateTime cur_time = System.DateTime.Now;
		// Reseeds Unity's global generator from the clock on every call, which also changes the
		// sequence seen by later Random calls such as GetRandomReward.
		UnityEngine.Random.seed = (int)cur_time.Ticks;
		float roll = UnityEngine.Random.value;
		float previousStep = 0;
		RewardType selectedRewardType = RewardType.UNDEFINED;
		RewardType currentType = RewardType.UNDEFINED;
		// Keeps the last type whose step lies below the roll. With steps A=0 and B=0.25, a roll of
		// 0.1 returns A when B is checked, and a roll of 0.6 passes both and falls through to B.
		foreach(KeyValuePair<RewardType, float> element in this.rewardSteps){
			currentType = element.Key;
			if(roll > element.Value) {
				selectedRewardType = currentType;
				previousStep += element.Value;
			} else {
				return selectedRewardType;
			}
		}
		return currentType;
	}

	public Reward GetRandomReward() {
		// Random.Range with int arguments excludes the upper bound, so the index stays inside the
		// list; an empty list makes the indexer throw.
		int index = Random.Range(0, this.rewardList.Count);
		return this.rewardList [index];
	}

	public void ObtainReward(Reward reward) {
		if (reward.money != 0) {
			GameManager.Instance.AddMoney(reward.money);
		}
		if (reward.unlockable != null) {
			UserCollection.Instance.AddItemToCollection (reward.unlockable);
		}
	}
	public void Ping(){
		Debug.Log ("Hello from Lottery Manager");
	}

	public static LotteryManager Instance
	{
		get 
		{
			lock(_lock)
			{
				if (_instance == null) 
				{
				_instance = (LotteryManager)FindObjectOfType(typeof(LotteryManager));

					if (FindObjectsOfType(typeof(LotteryManager)).Length > 1) 
					{
						Debug.LogError("[Singleton] Something went really wrong " +
							" - there should never be more than 1 singleton!" +
							" Reopenning the scene might fix it.");
						return _instance;
					}
					if (_instance == null)  {
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<LotteryManager>();
						singleton.name = "(singleton) " + typeof(LotteryManager).ToString();

						DontDestroyOnLoad(singleton);

						Debug.Log("[Singleton] An instance of " + typeof(LotteryManager) + 
							" is needed in the scene, so '" + singleton + 
							"' was created with DontDestroyOnLoad.");
					}
				}

			return _instance;
			}
		}
	}
}
