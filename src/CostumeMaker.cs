/*
 * Once at start, if ENABLE is set and a costume is given, adds one CharacterColor component per
 * costume color, pairing material, color and special color by index.
 */
using UnityEngine;

public class CostumeMaker : MonoBehaviour {

    public CarouselCharacterCostume costume;
    public bool ENABLE = false;
    // Use this for initialization
    void Start () {


        if( costume != null && ENABLE )
        {
            // The count comes from colors, so materials and specialColors need at least as many
            // entries.
            for( int i=0; i<costume.colors.Count; i++ )
            {
                CharacterColor cc = gameObject.AddComponent<CharacterColor>();
                cc.ItemUniqueId = costume.linkedCostume.GetColorSchemePrefix() + i;

                cc.material = costume.materials[i];
                cc.color = costume.colors[i];
                cc.specialColor = costume.specialColors[i];
            }
        }
    }
}
