/*
 * Teleport entrance trigger whose parent is shown only after medium is reached; on player entry it
 * opens the teleport shop.
 */
using UnityEngine;

public class TeleportEntrancePlaceHolder : MonoBehaviour {

    int N_Seed = -1;
    int Type = -1;

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt ("Reached_Medium", 0) == 0) {
            transform.parent.gameObject.SetActive(false);
        } else {
            transform.parent.gameObject.SetActive(true);
        }
	}
	
	void OnTriggerEnter (Collider other) {
	    // The seed and type are drawn on the first entry by any collider, then kept for later
	    // entries.
	    if (N_Seed == -1) {
            N_Seed = Random.Range(0, 100);
        }
        if (Type == -1) {
            Type = Random.Range(0, 2);
        }
        if (other.CompareTag ("Player")) {
            PanelTeleportShop.Instance.OpenPowerUpShopPanel(N_Seed, Type);
        }
	}
}
