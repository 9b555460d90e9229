using UnityEngine;
using UnityEngine.UI;

public class ItemInCollectionDisplayer : MonoBehaviour 
{
	public string UniqueItemIdToDisplay; //Set this is the unique item in the resource list (in the inspector) that we want to display

	private ItemInCollection m_ToDisplay;
	public GameObject m_ItemCountDisplayer;
	public Text m_ItemCount;
	public GameObject m_SellButtonGO;

	// Use this for initialization
	void Start () 
	{
		//Listen to Collection updates
		UserCollection.OnCollectionUpdate += HandleOnCollectionUpdate;
	}

	void OnDestroy ()
	{
		UserCollection.OnCollectionUpdate -= HandleOnCollectionUpdate;
	}

	/// <summary>
	/// Refreshes the count and sell button whenever the user collection changes; an item the user
	/// lacks hides both.
	/// </summary>
	private void HandleOnCollectionUpdate ()
	{
		m_ToDisplay = UserCollection.Instance.GetItemInCollectionFromId(UniqueItemIdToDisplay);

		if(m_ToDisplay != null)
		{
			m_ItemCountDisplayer.SetActive(true);
			m_ItemCount.text = m_ToDisplay.Quantity.ToString();

			//We can sell this unlockable
			if(m_ToDisplay.Quantity > 0)
			{
				m_SellButtonGO.SetActive(true);
			}
			else
			{
				m_SellButtonGO.SetActive(false);
			}
		}
		else
		{
			m_ItemCountDisplayer.SetActive(false);
			m_ItemCount.text = string.Empty;
			m_SellButtonGO.SetActive(false);
		}
	}
}
