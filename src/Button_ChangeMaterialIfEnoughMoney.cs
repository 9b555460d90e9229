using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This tints the button and swaps its material only when the money reaches the parchment price at
/// Start.
/// </summary>
public class Button_ChangeMaterialIfEnoughMoney : MonoBehaviour
{
    public Material ImageMaterial;
    Image m_Image;
    Color DefaultColor;
    void Start()
    {
        if(UserCollection.Instance.CurrentMoney >= GameConstants.ParchmentPrice)
        {
            GetComponent<Image>().color = Color.white;
            GetComponent<Image>().material = ImageMaterial;
        }
    }
}
