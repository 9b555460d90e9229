/*
 * Shows a costume as an entry in a carousel menu. Awake makes a half-size copy of the gameplay
 * costume as a child of this object and reads its CharacterColor components into parallel lists.
 * After that, Start shows or hides the lock overlay according to the costume's unlocked state.
 * ShakeLock wiggles that overlay and plays a sound, for example when a locked entry is picked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarouselCharacterCostume : MonoBehaviour
{
	[Header("Link Gameplay Costume Here")]
	public CharacterCostume linkedCostume;

    /// <summary>
    /// colors, materials and specialColors line up by index with characterColors once Awake has
    /// filled them. In creationMode they keep whatever values were set in the inspector.
    /// </summary>
    public List<Color> colors;
	public List<Material> materials;
    public List<Color> specialColors;
    [SerializeField]
    public List<CharacterColor> characterColors;

    public bool creationMode;

    /// <summary>
    /// Holds the id of the last LeanTween shake, so ShakeLock can tell whether that shake is still
    /// running.
    /// </summary>
    private int tweenshake;
    private float ShakeDuration = 0.05f;

	public CharacterCostume uiCostume { get; private set; }

	public CarouselElement carouselElement { get; private set; }

    public GameObject LockedGo = null;

    public void Awake()
	{
        // The lock overlay is looked up by the child name "Character Lock"; if there is no such
        // child, LockedGo stays null and the lock methods do nothing with it.
        if (transform.Find("Character Lock") != null)
        {
            LockedGo = transform.Find("Character Lock").gameObject;
        }

		if (carouselElement == null)
			carouselElement = GetComponent<CarouselElement> ();
		
		if (uiCostume == null)
		{
			GameObject costume = GameObject.Instantiate (linkedCostume.gameObject);
			costume.SetActive (true);
			Transform costumeTransform = costume.transform;
			costumeTransform.SetParent (transform);
			costumeTransform.localPosition = Vector3.zero;
			costumeTransform.localRotation = Quaternion.identity;
			// The copy is parented first, then placed at the origin with no rotation and shrunk to
			// half size, so it sits on this carousel element.
			costumeTransform.localScale = Vector3.one * 0.5f;
			// The CharacterCostume is looked up in this object's hierarchy, which now includes the
			// new copy, rather than taken from the instantiated object itself.
			uiCostume = GetComponentInChildren<CharacterCostume>();
			if (uiCostume == null)
				Debug.LogWarning ("[" + gameObject.name + "] Unable To Find CharacterCostume in children");
		}

        if (linkedCostume != null && uiCostume != null)
        {
            // The "ui" prefix gives the display copy an id that is different from the gameplay
            // costume's id.
            uiCostume.ItemUniqueId = "ui" + linkedCostume.ItemRealId;
        }
        else
        {
            Debug.LogWarning(" [CarouselCharacterCostume] Linked costume is null");
        }

        characterColors = new List<CharacterColor>();

        characterColors.Clear();
        // Reads the CharacterColor components from the copy's own GameObject only, not from its
        // children.
        uiCostume.gameObject.GetComponents<CharacterColor>(characterColors);
        if (!creationMode)
        {
            // The lists are cleared before they are refilled, so after Awake each index matches
            // the CharacterColor at the same index in characterColors.
            colors.Clear();
            materials.Clear();
            specialColors.Clear();
            foreach (CharacterColor color in characterColors)
            {
                colors.Add(color.color);
                materials.Add(color.material);
                specialColors.Add(color.specialColor);
            }
        }
    }

	void Start ()
	{
        UpdateLock();
	}

    public void UpdateLock()
    {
        if (LockedGo != null)
        {
            // The overlay is hidden when the linked costume is unlocked and shown when it is not.
            if(linkedCostume.IsUnlocked)
            {
                LockedGo.SetActive(false);
            }
            else
            {
                LockedGo.SetActive(true);
            }
        }
    }

    public void ShakeLock()
    {
        // The sound plays on every call, even when a shake is already running.
        SoundManager.Instance.Play(SoundManager.Instance.ShakeSound);

        // Starts a new shake only if the previous one has finished, so repeated calls do not pile
        // up tweens. Each shake moves the lock's local x to 0.01 and back, 3 times, using
        // ShakeDuration for each leg.
        if (!LeanTween.isTweening(tweenshake))
            tweenshake = LeanTween.moveLocalX(LockedGo, .01f, ShakeDuration).setLoopPingPong(3).id;
    }
}
