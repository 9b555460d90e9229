/*
 * Shows the power-up that PowerUpManager currently holds on a UI button. The icon is picked from
 * PowerUpIcons by the power-up's type. The button scales up to full size with a bounce while a
 * power-up is held, and shrinks to zero while none is. UpdateButtonState runs once in Start and
 * again on every PowerUpManager.OnPowerUpChange, until OnDestroy unsubscribes it. Action asks the
 * manager to use the power-up and, on success, pulses the button and plays a sound. Shake nudges
 * the button sideways and plays its own sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class Button_AvailablePowerUp : MonoBehaviour
{
    public static Button_AvailablePowerUp Instance;

    public List<Sprite> PowerUpIcons = new List<Sprite> ();
    public AudioClip ShakeSound;
    public AudioClip PowerUpSound;
    public Image m_DisplayedPowerUpIcon;

    /// <summary>
    /// Id of the last scale tween started by UpdateButtonState, or -1 before the first one. It is
    /// cancelled before a new tween starts, so a show tween and a hide tween never run together.
    /// </summary>
    private int lt = -1;

    private Vector3 m_WorldPosition;
    private bool wp_cached = false;

    public float ShakeDuration = .05f;

    public Vector3 WorldPosition
    {
        get
        {
            if (!wp_cached)
            {
                // Computed on the first read and cached, so the value does not follow the button
                // if it moves later.
                m_WorldPosition = GetComponent<RectTransform>().TransformPoint(GetComponent<RectTransform>().rect.center);
                wp_cached = true;
            }
            return m_WorldPosition;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateButtonState();
        PowerUpManager.OnPowerUpChange += UpdateButtonState;
    }

    private void OnDestroy()
    {
        PowerUpManager.OnPowerUpChange -= UpdateButtonState;
    }

    public void Action()
    {
        bool Used = PowerUpManager.Instance.TryUseAvailablePowerUp();
        if (Used)
        {
            // Scales up by 1.2 and back once, then calls UpdateButtonState when the pulse ends.
            LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1.2f), .1f).setLoopPingPong(1).setOnComplete(
                (w) =>
                {
                    UpdateButtonState();
                }
                );

            SoundManager.Instance.Play(PowerUpSound);
        }
    }

    public void UpdateButtonState()
    {
        PowerUp pu = PowerUpManager.Instance.AvailablePowerUp;
        if (m_DisplayedPowerUpIcon == null)
        {
            m_DisplayedPowerUpIcon = transform.Find("Power Up Icon").GetComponent<Image>();
            Debug.LogError("Using Hack for Power Up Button..");
        }

        if (lt != -1)
            LeanTween.cancel(lt);

        if (pu != null)
        {
            // The enum value is used as the list index, so PowerUpIcons must hold one sprite per
            // PowerUpType, in enum order.
            m_DisplayedPowerUpIcon.sprite = PowerUpIcons[(int)pu.Type];
            lt = LeanTween.scale(gameObject, Vector3.one, .25f).setOnComplete((w) => { LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1.2f), .1f).setLoopPingPong(1); }).id;
        }
        else
            lt = LeanTween.scale(gameObject, Vector3.zero, .25f).id;
    }
    private int tweenshake;
    public void Shake()
    {
        SoundManager.Instance.Play(ShakeSound);
        // Moves 5 units left and back in ping-pong loops. A new shake starts only when the
        // previous one has finished; otherwise it would begin from an already shifted x.
        if (!LeanTween.isTweening(tweenshake)) tweenshake = LeanTween.moveLocalX(gameObject, transform.localPosition.x - 5, ShakeDuration).setLoopPingPong(3).id;
    }
}
