using UnityEngine;

public class Button_RestorePurchasesiOS : MonoBehaviour
{
    void Start()
    {
#if UNITY_IPHONE
        gameObject.SetActive(true);
#else
        gameObject.SetActive(false);
#endif
    }

    public void Action()
    {
        StoreManager.Instance.RestorePurchases();
    }
}
