/*
 * Grid-based movement for a game actor: turns keyboard or touch input into one-case steps,
 * multi-case dashes, teleports and path following, and plays the matching tweens, sounds and water
 * stealth changes. The input handlers set a direction code and call the Move or Dash methods.
 * Those methods check the destination's case type, height and occupant through MapManager, then
 * either hand off to an interaction hook or tween the object. Each finished tween calls
 * QueuedMovement, which fires the movement event, refreshes the detection field and runs any
 * queued step. The repeatingMovement window, the differentTouch flag and m_NextMovement are shared
 * between these calls and decide whether a step counts as running, restarts or waits in the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Subclasses must override IsCaseCompatible, since the version here rejects every case type. They
/// may also override the interaction hooks, SendMovementEvent and ArrivedAtCurrentDestination,
/// which are empty or only log here.
/// </summary>
public class MovableObject : Interactable
{
    /// <summary>
    /// Raised just before a step, dash or teleport starts, with the world-space destination and the
    /// full scaled duration of the move; a teleport passes 0 because it snaps into place.
    /// </summary>
    public delegate void MovableInitiatedMovement(Vector3 destinationRealWorld, float duration);
    /// <summary>
    /// Awake sets this to null, so listeners must subscribe after this object's Awake has run.
    /// </summary>
    public event MovableInitiatedMovement OnMovableAboutToMove;

    public bool RotateBeforeMoving = true;
    /// <summary>
    /// A destination is reachable only if its height minus this object's current Y is strictly
    /// below this value. With 4.5, a case exactly 4.5 higher is refused, while any drop passes.
    /// </summary>
    public float MaxClimbHeight = 4.5f;
    /// <summary>
    /// Base duration of one step in seconds. Every movement tween multiplies it by
    /// MovementMultiplier, so a slowed actor (multiplier 3) takes 1.5 s per step with the default
    /// 0.5.
    /// </summary>
    public float MovementAnimationDuration = 0.5f;
    public float MovementJumpHeight = 0.25f;
    public float RestingAnimationDistance = 0.15f;
    public float WaterYOffset = 4.5f;
    /// <summary>
    /// Delay between path steps, scaled by MovementMultiplier. It is also the total teleport time:
    /// half to shrink the body and half to grow it back.
    /// </summary>
    public float TimeBetweenPathSteps = 1f;
    public float TimeBeforeFallingInWater = 0.25f;
    public float TimeBeforeDiving = 0.5f;
    public float RunningJumpHeightMultiplier = 0.75f;
    /// <summary>
    /// Local Y offsets given to m_Body when WaterState becomes SUBMERGED or HIDDEN; the root object
    /// stays at the water case's height. WaterState moves through NORMAL, SUBMERGED and HIDDEN in
    /// PlayMovementAnimation, BecomeSubmerged and Dive.
    /// </summary>
    public float YOffsetWhenSubmerged = -7;
    public float YOffsetWhenHidden = -10;

    [Header("Stealth States")]
    public MovableState WaterState;
    public MovableState BushState;
    public MovableState CamouflageState;

    [Header("Motion Permissions")]
    [SerializeField]
    protected bool motionAllowed = true;
    /// <summary>
    /// runningAllowed gates the repeat window that makes chained steps count as running, and it
    /// also decides whether QueuedMovement keeps a queued step.
    /// </summary>
    [SerializeField]
    protected bool runningAllowed = true;
    /// <summary>
    /// dashingAllowed gates the hold-to-dash gesture in MobileControls and the repeat window of
    /// ApplyDashMovementRelative.
    /// </summary>
    [SerializeField]
    protected bool dashingAllowed = true;
    [Header("Motion States")]
    [SerializeField]
    protected bool inMotion = false;
    /// <summary>
    /// inMotion is set when a step or dash tween starts, running is set on a step inside the repeat
    /// window, and dashing is set when a dash is attempted. ResetMotionState clears all three once
    /// nothing is queued.
    /// </summary>
    [SerializeField]
    protected bool running = false;
    [SerializeField]
    protected bool dashing = false;

    protected float m_MovementMultiplier = 1;
    /// <summary>
    /// Scales every animation duration, so larger values mean slower movement. m_MovementMultiplier
    /// is 3 while slowed and 1 otherwise, and PowerUpMultiplier multiplies on top; for example 3 ×
    /// 0.5 gives 1.5.
    /// </summary>
    public virtual float MovementMultiplier
    {
        get
        {
            return m_MovementMultiplier * PowerUpMultiplier;
        }
    }
    public float PowerUpMultiplier = 1;
    /// <summary>
    /// Both dead zones are squared pixel distances compared with the sqrMagnitude of a drag.
    /// MobileDeadZone applies to the first swipe of a touch, measured from the touch start.
    /// RunningDeadZone applies to later direction changes within the same touch.
    /// </summary>
    public float MobileDeadZone = 50;
    public float RunningDeadZone = 100;
    public List<AudioClip> BasicStepSounds = new List<AudioClip>();
    /// <summary>
    /// Picks a random clip on every read, so each running step can sound different, and returns
    /// null when the list is empty. Random.Range with int bounds excludes the upper bound, so the
    /// index stays in range.
    /// </summary>
    public AudioClip m_RunMovement
    {
        get
        {
            if (RunStepSounds.Count == 0)
            {
                return null;
            }
            return RunStepSounds[UnityEngine.Random.Range(0, RunStepSounds.Count)];
        }
    }
    public List<AudioClip> RunStepSounds = new List<AudioClip>();
    /// <summary>
    /// Same random pick as m_RunMovement, taken from BasicStepSounds and used for walking steps.
    /// </summary>
    public AudioClip m_StartMovementFromGround
    {
        get
        {
            if (BasicStepSounds.Count == 0)
            {
                return null;
            }
            return BasicStepSounds[UnityEngine.Random.Range(0, BasicStepSounds.Count)];
        }
    }

    [Space(10)]
    public ParticleSystem GroundWalkingParticleSystem;
    public ParticleSystem WaterWalkingParticleSystem;

    public ParticleSystem DashPreapareParticleSystem;
    public ParticleSystem DashReadyParticleSystem;
    public GameObject DashReadyEffects;


    /// <summary>
    /// One queued relative step. It is stored when input from a new touch arrives during a tween,
    /// and QueuedMovement consumes it. Vector3.zero means nothing is queued, and every Apply and
    /// Cancel method clears it.
    /// </summary>
    protected Vector3 m_NextMovement;
    protected GameObject m_SelfGameObject;
    public GameObject m_Body;
    public DetectionField m_FieldOfDetection;
    public CharacterCostume m_Costume;
    public CaseType currentCaseType;

    /// <summary>
    /// Destination grid case of the current move, dash or teleport attempt, written before the
    /// destination is validated.
    /// </summary>
    protected Vector3 ResultGridCase;

    public List<PathNode> m_MainPath;
    public List<PathNode> m_SecondaryPath;
    /// <summary>
    /// Direction code from input for the current frame: -1 none, 1 left, 2 right, 3 forward, 4
    /// backward. It keeps its value while the touch is held, so the matching Move call repeats
    /// every frame.
    /// </summary>
    protected int repeat = -1;
    /// <summary>
    /// Screen-space axes of the tilted grid. A drag is projected onto both, and the larger absolute
    /// projection wins. mapIncline points up and to the right and decides forward or backward.
    /// mapIncline2 points left and slightly up and decides left or right.
    /// </summary>
    protected Vector2 mapIncline = new Vector2(0.5f, 0.8f).normalized;
    protected Vector2 mapIncline2 = new Vector2(-1f, 0.2f).normalized;
    public float timeForTap = 0.25f;
    public bool HOLD_TO_RUN = true;

    public AudioClip m_StartMovementFromWater;
    public AudioClip m_EndMovementOnGround;
    public AudioClip m_EndMovementOnWater;
    public AudioClip m_CancelMovement;
    public AudioClip m_Swimming;
    public AudioClip m_Submerge;
    public AudioClip m_Diving;
    public AudioClip m_Dash;
    public AudioSource m_DashPrepareSource;
    public AudioClip m_MovementInBush;

    /// <summary>
    /// touchBeginPosition is reset on every press, and also on every frame in anchored-joystick
    /// mode. dX and dY hold the drag's projections on the two grid axes.
    /// </summary>
    protected Vector2 touchBeginPosition;
    protected Vector2 touchEndPosition;
    protected Vector2 movement;
    protected float dX;
    protected float dY;
    protected float absdX;
    protected float absdY;
    protected float touchBeginTime;

    /// <summary>
    /// LeanTween ids of the press crouch and of the dash-aim turn. The turn id is cancelled before
    /// each new aim and on release.
    /// </summary>
    private int LT_CrouchingId;
    private int LT_DashRotateId;

    /// <summary>
    /// Last direction applied to the armed dash's facing. It starts at -2, a value repeat never
    /// takes, so the first armed frame always runs the direction switch.
    /// </summary>
    protected int lastRepeat = -2;

    public bool JOYSTICK_ANCHORED_TO_FIRST_TOUCH = false;

    /// <summary>
    /// Seconds a still touch must be held before a dash is armed. DashDistance scales the dash
    /// direction; with 3, GetMaxDashMovement checks offsets 0, 1 and 2.
    /// </summary>
    public float m_HoldTimeForDash = 1;
    public int DashDistance = 3;

    protected float m_CrouchStartTime;
    /// <summary>
    /// m_DashPrepare marks that the charge effects and the forward turn have started, after 0.1 s.
    /// m_DashReady marks that the hold lasted long enough, so the release performs a dash instead
    /// of a step.
    /// </summary>
    protected bool m_DashPrepare;
    protected bool m_DashReady;

    /// <summary>
    /// Point where the first swipe of the current touch passed MobileDeadZone. Later drags in the
    /// same touch are measured from it unless the joystick is anchored.
    /// </summary>
    private Vector2 secondTouchBegin;
    private Vector2 secondMovement;
    private bool useRunningDeadzone = false;

    private void Awake()
    {
        // Screens 50 px or smaller on either side keep the dead zones at their inspector values.
        if (Screen.width > 50 && Screen.height > 50)
        {
            int min = Mathf.Min(Screen.width, Screen.height);
            // Swipe lengths are compared through sqrMagnitude of raw pixel deltas, so these
            // thresholds, set for a 1080 px short side, are scaled by the square of the shorter
            // side over 1080. For example, with a 720 px short side, 50 becomes about 22.
            MobileDeadZone = MobileDeadZone * (min / 1080f) * (min / 1080f);
            RunningDeadZone = RunningDeadZone * (min / 1080f) * (min / 1080f);
        }

        // Awake also resets the case type and every motion flag, so a reused object starts free,
        // idle and unrestricted.
        OnMovableAboutToMove = null;
        m_SelfGameObject = gameObject;
        currentCaseType = CaseType.FREE;
        motionAllowed = true;
        runningAllowed = true;
        dashingAllowed = true;
        inMotion = false;
        running = false;
        dashing = false;

        if (TubaGO != null)
        {
            TubaGO.SetActive(true);
        }
    }


    /// <summary>
    /// True from the start of a new touch, or while no arrow key is held, until the next Try call.
    /// It decides whether input during a tween is queued as fresh input or treated as a direction
    /// change within the same touch.
    /// </summary>
    protected bool differentTouch = false;
    /// <summary>
    /// Called once per frame. Shift plus an arrow only turns in place, on key-down. A held arrow
    /// calls the matching Move every frame, and those repeated calls do nothing while a
    /// same-direction tween runs. Only the first matching branch runs, so Up beats Left, Right and
    /// Down.
    /// </summary>
    public void PCControls()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                RotateTowards(0, 0, 1);
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                RotateTowards(-1, 0, 0);
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                RotateTowards(1, 0, 0);
            }

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                RotateTowards(0, 0, -1);
            }
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            MoveForward();
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            MoveLeft();
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            MoveRight();
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            MoveBackward();
        }
        else
        {
            // With no key held, the next press counts as a new touch, so it can be queued behind a
            // running tween.
            differentTouch = true;
            repeat = -1;
        }
    }

    /// <summary>
    /// Reads the mouse or primary touch every frame, turns it into repeat, and then steps, aims an
    /// armed dash or fires it. A drag past a dead zone picks a direction. A still hold charges a
    /// dash. A release with no swipe, or within 75 ms of the press, counts as a tap forward.
    /// </summary>
    public void MobileControls()
    {
        // Input is ignored while a UI element holds selection, so pressing a button does not also
        // move the actor.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            return;
        }

        if (UIGameplayController.Instance.BlockMobileControls)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            ///// TOUCH BEGIN
            if (Input.GetMouseButtonDown(0))
            {
                // A press starts a fresh gesture: the direction and dash charge are cleared, the
                // press time is recorded for the tap and hold checks, and the body crouches to 0.8
                // height.
                touchBeginPosition = Input.mousePosition;
                repeat = -1;
                touchBeginTime = Time.realtimeSinceStartup;
                LT_CrouchingId = LeanTween.scaleY(m_Body, 0.8f, 0.1f).id;
                differentTouch = true;
                m_DashPrepare = false;
                m_DashReady = false;
            }
            else
            {
                // movement is measured from the touch start; secondMovement is measured from the
                // point where the first swipe registered.
                touchEndPosition = Input.mousePosition;
                movement = touchEndPosition - touchBeginPosition;

                if (JOYSTICK_ANCHORED_TO_FIRST_TOUCH)
                {
                    secondMovement = touchEndPosition - touchBeginPosition;
                }
                else
                {
                    secondMovement = touchEndPosition - secondTouchBegin;
                }
                // differentTouch stays true until a Try call runs, so this branch keeps measuring
                // from the touch start until a move has been attempted. Example: an upward drag
                // (0, 1) gives dX ≈ 0.2 / 1.02 ≈ 0.20 and dY ≈ 0.8 / 0.94 ≈ 0.85, so repeat is 3
                // (forward). A rightward drag (1, 0) gives dX ≈ -0.98 and dY ≈ 0.53, so repeat is
                // 2 (right).
                if (differentTouch && movement.sqrMagnitude > MobileDeadZone)
                {
                    secondTouchBegin = Input.mousePosition;
                    movement = movement.normalized;
                    dX = Vector2.Dot(movement, mapIncline2);
                    dY = Vector2.Dot(movement, mapIncline);
                    absdX = Mathf.Abs(dX);
                    absdY = Mathf.Abs(dY);
                    if (absdX > absdY)
                    {
                        if (dX > 0)
                        {
                            repeat = 1;
                        }
                        else
                        {
                            repeat = 2;
                        }
                    }
                    else
                    {
                        if (dY > 0)
                        {
                            repeat = 3;
                        }
                        else
                        {
                            repeat = 4;
                        }
                    }
                }
                else if (!differentTouch && secondMovement.sqrMagnitude > RunningDeadZone)
                {
                    // Once a move has been tried in this touch, a direction change needs a drag of
                    // RunningDeadZone from secondTouchBegin. The projections use the raw vector,
                    // which gives the same choice because only the signs and the ratio of the two
                    // projections matter.
                    movement = (secondMovement).normalized;
                    dX = Vector2.Dot(secondMovement, mapIncline2);
                    dY = Vector2.Dot(secondMovement, mapIncline);
                    absdX = Mathf.Abs(dX);
                    absdY = Mathf.Abs(dY);
                    if (absdX > absdY)
                    {
                        if (dX > 0)
                        {
                            repeat = 1;
                        }
                        else
                        {
                            repeat = 2;
                        }
                    }
                    else
                    {
                        if (dY > 0)
                        {
                            repeat = 3;
                        }
                        else
                        {
                            repeat = 4;
                        }
                    }
                }
                else if (dashingAllowed && !m_DashReady && IsDashCompatible(currentCaseType) && differentTouch && !IsConfused && !IsSlowedDown)
                {
                    // DASH
                    if (Time.realtimeSinceStartup - touchBeginTime > m_HoldTimeForDash)
                    {
                        // This branch runs only on a fresh touch that has not passed the dead
                        // zone, on a FREE or HIDING_SPOT case, and while neither confused nor
                        // slowed. From 0.1 s the charge effects play and the actor turns forward.
                        // After m_HoldTimeForDash the dash is armed.
                        m_DashReady = true;
                        DashReadyParticleSystem.Play();
                        DashReadyEffects.SetActive(true);
                    }
                    else if (Time.realtimeSinceStartup - touchBeginTime > 0.1f && !m_DashPrepare) // DASH PREPARE
                    {
                        DashPreapareParticleSystem.Play();
                        if (UserConfig.SoundFX)
                        {
                            m_DashPrepareSource.Play();
                        }
                        // The turn's id is kept so that a quick release can cancel the forward
                        // turn.
                        LT_DashRotateId = RotateTowards(0, 0, 1);
                        m_DashPrepare = true;
                    }
                }

                // In anchored mode the start point follows the finger, so the next frame's drag
                // measures only that frame's motion.
                if (JOYSTICK_ANCHORED_TO_FIRST_TOUCH)
                {
                    touchBeginPosition = Input.mousePosition;
                }
            }
        }

        //// TOUCH END
        else
        {
            // This branch runs on every frame with no press, so the charge effects are stopped
            // repeatedly. The tap checks use GetMouseButtonUp, so they apply only on the frame of
            // release.
            DashPreapareParticleSystem.Stop();
            m_DashPrepareSource.Stop();
            if (!m_DashReady)
            {
                // A release with no direction chosen is a tap and steps forward. So is any release
                // within 75 ms of the press, even after a swipe.
                if (Input.GetMouseButtonUp(0) && repeat == -1)
                {
                    repeat = 3;
                    LeanTween.cancel(LT_DashRotateId);
                }
                else if (Input.GetMouseButtonUp(0) && Time.realtimeSinceStartup < (touchBeginTime + 0.075f))
                {
                    repeat = 3;
                    LeanTween.cancel(LT_DashRotateId);
                }
                else
                {
                    // Otherwise the direction is cleared, which ends the per-frame Move calls of
                    // the hold.
                    repeat = -1;
                }
            }
        }



        // Confusion mirrors left and right only; forward and backward keep their codes.
        if (IsConfused)
        {
            switch (repeat)
            {
                case 1:
                    repeat = 2;
                    break;
                case 2:
                    repeat = 1;
                    break;
                default:
                    break;
            }
        }

        if (m_DashReady)
        {
            // While a dash is armed, holding and dragging only turns the actor toward the chosen
            // direction, once per change. Releasing fires DASH and dashes that way, or forward if
            // no direction was chosen.
            if (Input.GetMouseButton(0))
            {
                if (lastRepeat != repeat)
                {
                    lastRepeat = repeat;
                    switch (repeat)
                    {
                        case -1:
                            break;
                        case 1:
                            LeanTween.cancel(LT_DashRotateId);
                            LT_DashRotateId = RotateTowards(-1, 0, 0);
                            break;
                        case 2:
                            LeanTween.cancel(LT_DashRotateId);
                            LT_DashRotateId = RotateTowards(1, 0, 0);
                            break;
                        case 3:
                            LeanTween.cancel(LT_DashRotateId);
                            LT_DashRotateId = RotateTowards(0, 0, 1);
                            break;
                        case 4:
                            LeanTween.cancel(LT_DashRotateId);
                            LT_DashRotateId = RotateTowards(0, 0, -1);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                DashReadyParticleSystem.Stop();
                DashPreapareParticleSystem.Stop();
                m_DashReady = false;
                LeanTween.cancel(LT_DashRotateId);
                EventManager.Instance.FireEvent(EventType.DASH);
                switch (repeat)
                {
                    case -1:
                        DashForward();
                        break;
                    case 1:
                        DashLeft();
                        break;
                    case 2:
                        DashRight();
                        break;
                    case 3:
                        DashForward();
                        break;
                    case 4:
                        DashBackward();
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            // Because repeat keeps its value during a hold, this Move call repeats every frame.
            // TryMoveToCaseRelative ignores it while a same-direction tween is running.
            switch (repeat)
            {
                case -1:
                    break;
                case 1:
                    MoveLeft();
                    break;
                case 2:
                    MoveRight();
                    break;
                case 3:
                    MoveForward();
                    break;
                case 4:
                    MoveBackward();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Unit offsets in grid space: +z is forward, -z backward, -x left and +x right.
    /// </summary>
    public void MoveForward()
    {
        TryMoveToCaseRelative(new Vector3(0, 0, 1));
    }
    public void MoveBackward()
    {
        TryMoveToCaseRelative(new Vector3(0, 0, -1));
    }
    public void MoveLeft()
    {
        TryMoveToCaseRelative(new Vector3(-1, 0, 0));
    }
    public void MoveRight()
    {
        TryMoveToCaseRelative(new Vector3(1, 0, 0));
    }

    public void DashForward()
    {
        TryDashToCaseRelative(new Vector3(0, 0, 1));
    }
    public void DashBackward()
    {
        TryDashToCaseRelative(new Vector3(0, 0, -1));
    }
    public void DashLeft()
    {
        TryDashToCaseRelative(new Vector3(-1, 0, 0));
    }
    public void DashRight()
    {
        TryDashToCaseRelative(new Vector3(1, 0, 0));
    }

    /// <summary>
    /// The components are cast to int, so fractional parts are truncated toward zero.
    /// </summary>
    public int RotateTowards(Vector3 t)
    {
        return RotateTowards(false, (int)t.x, (int)t.y, (int)t.z);
    }

    public int RotateTowards(int x, int y, int z)
    {
        return RotateTowards(false, x, y, z);
    }

    /// <summary>
    /// Maps a direction to a yaw. Any positive z gives 0°, negative z gives 180°, otherwise
    /// positive x gives 90°, and anything else gives 270°, including the zero vector. A normal turn
    /// takes 80% of a scaled step, for example 0.4 s at 0.5 s with multiplier 1.
    /// </summary>
    public virtual int RotateTowards(bool slowly, int x, int y, int z)
    {
        int yAngle;
        if (z > 0)
        {
            yAngle = 0;
        }
        else if (z < 0)
        {
            yAngle = 180;
        }
        else if (x > 0)
        {
            yAngle = 90;
        }
        else
        {
            yAngle = 270;
        }
        float duration;
        if (slowly)
        {
            duration = this.MovementAnimationDuration * MovementMultiplier;
        }
        else
        {
            duration = this.MovementAnimationDuration * MovementMultiplier * 0.8f;
        }

        // Returns the tween id so callers can cancel the turn. UpdateFOV runs when the turn
        // completes, so the detection field follows the new facing.
        return LeanTween.rotateY(m_SelfGameObject, yAngle, duration).setOnComplete(UpdateFOV).id;
    }

    /// <summary>
    /// Maps a scripted MovementDirection to a step or an in-place turn. WAIT and unlisted values do
    /// nothing.
    /// </summary>
    public virtual void ApplyMovementDirection(MovementDirection movement)
    {
        switch (movement)
        {
            case MovementDirection.WAIT:
                break;
            case MovementDirection.UP:
                MoveForward();
                break;
            case MovementDirection.DOWN:
                MoveBackward();
                break;
            case MovementDirection.LEFT:
                MoveLeft();
                break;
            case MovementDirection.RIGHT:
                MoveRight();
                break;
            case MovementDirection.LOOK_UP:
                RotateTowards(0, 0, 1);
                break;
            case MovementDirection.LOOK_DOWN:
                RotateTowards(0, 0, -1);
                break;
            case MovementDirection.LOOK_LEFT:
                RotateTowards(-1, 0, 0);
                break;
            case MovementDirection.LOOK_RIGHT:
                RotateTowards(1, 0, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Walks from the current case along one axis, starting at offset 0. It returns the furthest
    /// offset reached before the first case of an incompatible type or one too high to climb. The
    /// end value is excluded, so for x = 3 it checks offsets 0, 1 and 2, and the best result is (2,
    /// 0, 0). It uses x when x is nonzero, z otherwise, and returns zero when both are zero.
    /// </summary>
    public Vector3 GetMaxDashMovement(int x, int y, int z)
    {
        Vector3 result = Vector3.zero;
        Vector3 verificationCase;
        CaseType verificationCaseType;
        Vector3 start = CurrentGridCase;
        if (x != 0)
        {
            // x / |x| is the step sign, +1 or -1, so a negative dash counts down toward x. A case
            // higher than 990 is passed over, except at the last offset checked.
            for (int i = 0; i != x; i += x / Mathf.Abs(x))
            {
                verificationCase = start + new Vector3(i, 0, 0);
                verificationCaseType = MapManager.Instance.GetCaseType(verificationCase);
                if (IsCaseCompatible(verificationCaseType))
                {
                    float heightToDestination = MapManager.Instance.GetCaseHeight(verificationCase);
                    if (heightToDestination - transform.position.y < MaxClimbHeight)
                    {
                        result = new Vector3(i, 0, 0);
                    }
                    else if (heightToDestination > 990 && i != x - (x / Mathf.Abs(x)))
                    {
                        result = new Vector3(i, 0, 0);
                    }
                    else
                    {
                        return result;
                    }
                }
                else
                {
                    return result;
                }
            }
        }
        else if (z != 0)
        {
            for (int i = 0; i != z; i += z / Mathf.Abs(z))
            {
                verificationCase = start + new Vector3(0, 0, i);
                verificationCaseType = MapManager.Instance.GetCaseType(verificationCase);
                if (IsCaseCompatible(verificationCaseType))
                {
                    float heightToDestination = MapManager.Instance.GetCaseHeight(verificationCase);
                    if (heightToDestination - transform.position.y < MaxClimbHeight)
                    {
                        result = new Vector3(0, 0, i);
                    }
                    else if (heightToDestination > 990 && i != z - (z / Mathf.Abs(z)))
                    {
                        result = new Vector3(0, 0, i);
                    }
                    else
                    {
                        return result;
                    }
                }
                else
                {
                    return result;
                }
            }
        }
        return result;
    }

    public void TryDashToCaseRelative(Vector3 t)
    {
        TryDashToCaseRelative((int)t.x, (int)t.y, (int)t.z);
    }

    /// <summary>
    /// Scales the direction by DashDistance and finds how far the dash can go. It then applies
    /// interactions along the way and at the landing case before moving. A zero result, which
    /// includes a failing first check, plays the blocked bump toward the unscaled direction.
    /// </summary>
    public void TryDashToCaseRelative(int x, int y, int z)
    {
        Vector3 bestMovement = GetMaxDashMovement(x * DashDistance, y, z * DashDistance);
        if (bestMovement == Vector3.zero)
        {
            CancelMovement(x, y, z);
            return;
        }

        dashing = true;

        // dashing is already set even if the dash is then queued or cancelled. A dash requested
        // during a tween from a fresh touch is queued, and QueuedMovement replays it as an
        // ordinary one-case step.
        if (!LeanTween.isTweening(m_SelfGameObject))
        {
            ResultGridCase = CurrentGridCase + bestMovement;
            // Passes the forward component of the dash offset to the player controller. Every
            // movable between the start and the landing case, except armored enemies, then
            // receives the interaction hook with a zero offset and a FREE case type.
            PlayerControl.Instance.CheckAddScore((int)bestMovement.z);

            // interacting with the other Movables
            foreach (var interactionMove in MapManager.Instance.GetMovablesOnTrajectory(CurrentGridCase, ResultGridCase))
            {
                // IGNORE THE COLLISION FOR ARMORED ENEMIES
                if (interactionMove.ActorType == ActorType.ENEMY && interactionMove.GetComponent<Enemy>().m_EnemyType == EnemyType.ARMORED)
                {
                    continue;
                }

                // OTHER MOVING ACTORS
                ApplyInteractionRelative(interactionMove, 0, 0, 0, CaseType.FREE);
            }

            // The landing case goes through the same type, height and occupant checks as a single
            // step.
            CaseType destinationCaseType = MapManager.Instance.GetCaseType(ResultGridCase);
            if (IsCaseCompatible(destinationCaseType))
            {
                float heightToDestination = MapManager.Instance.GetCaseHeight(ResultGridCase);
                if (heightToDestination - transform.position.y < MaxClimbHeight)
                {
                    Interactable interactWith = MapManager.Instance.GetMovableOnCase(ResultGridCase);
                    if (interactWith != null)
                    {
                        ApplyInteractionRelative(interactWith, (int)bestMovement.x, y, (int)bestMovement.z, destinationCaseType);
                    }
                    else
                    {
                        ApplyDashMovementRelative((int)bestMovement.x, y, (int)bestMovement.z, destinationCaseType);
                    }
                }
                else
                {
                    CancelMovement(x, y, z);
                }
            }
            else
            {
                CancelMovement(x, y, z);
            }
        }
        else if (differentTouch)
        {
            // Only the unscaled direction is queued.
            m_NextMovement = new Vector3(x, y, z); // QUEUE UP THE NEXT MOVEMENT
        }
        differentTouch = false;
    }

    /// <summary>
    /// Direction of the step last started here. New input is compared against it to detect a change
    /// of direction during a tween.
    /// </summary>
    int currentMoveX = -1;
    int currentMoveZ = -1;
    public virtual void TryMoveToCaseRelative(Vector3 t)
    {
        TryMoveToCaseRelative((int)t.x, (int)t.y, (int)t.z);
    }
    /// <summary>
    /// A step starts only when no tween is running on this object. The destination must pass
    /// IsCaseCompatible and the climb limit. An occupied case goes to the interaction hook instead,
    /// and a refused case plays the bump. differentTouch is cleared on every call, so later input
    /// from the same touch counts as a continuation.
    /// </summary>
    public virtual void TryMoveToCaseRelative(int x, int y, int z)
    {
        if (!LeanTween.isTweening(m_SelfGameObject))
        {
            currentMoveX = x;
            currentMoveZ = z;
            ResultGridCase = CurrentGridCase + new Vector3(x, y, z);
            CaseType destinationCaseType = MapManager.Instance.GetCaseType(ResultGridCase);
            if (IsCaseCompatible(destinationCaseType))
            {

                float heightToDestination = MapManager.Instance.GetCaseHeight(ResultGridCase);
                if (heightToDestination - transform.position.y < MaxClimbHeight)
                {
                    Interactable interactWith = MapManager.Instance.GetMovableOnCase(ResultGridCase);
                    if (interactWith != null)
                    {
                        ApplyInteractionRelative(interactWith, x, y, z, destinationCaseType);
                    }
                    else
                    {
                        ApplyMovementRelative(x, y, z, destinationCaseType);
                    }
                }
                else
                {
                    CancelMovement(x, y, z);
                }
            }
            else
            {
                CancelMovement(x, y, z);
            }
        }
        else
        {
            // A change of direction within the same touch cancels the current tween and restarts
            // toward the new direction; a new touch in any direction is queued below.
            if ((currentMoveX != x || currentMoveZ != z) && !differentTouch)
            {
                // Cancelling first means the nested call finds no tween and takes the first
                // branch, so the recursion is one level deep.
                LeanTween.cancel(m_SelfGameObject);
                TryMoveToCaseRelative(x, y, z);
            }
            else if (differentTouch)
            {
                m_NextMovement = new Vector3(x, y, z); // QUEUE UP THE NEXT MOVEMENT
            }
        }
        differentTouch = false;
    }

    private bool FOVisOff;
    /// <summary>
    /// Passing true hides the detection field and makes UpdateFOV return early. Passing false only
    /// lifts the block, so the field reappears at the next UpdateFOV call.
    /// </summary>
    public void ForceFOVOff(bool state)
    {
        FOVisOff = state;
        if (state)
        {
            HideFOV();
        }
    }

    public void TryTeleportToCaseRelative(Vector3 t)
    {
        TryTeleportToCaseRelative((int)t.x, (int)t.y, (int)t.z);
    }
    /// <summary>
    /// Checks only the case type, with no climb limit. The destination's occupant is looked up
    /// before the shrink. When the shrink over half of TimeBetweenPathSteps completes, either the
    /// interaction hook or ApplyTeleportRelative runs with the same offset.
    /// </summary>
    public virtual void TryTeleportToCaseRelative(int x, int y, int z)
    {
        // cancel on destination incompatible
        Vector3 relativeMovement = new Vector3(x, y, z);
        ResultGridCase = CurrentGridCase + relativeMovement;
        CaseType destinationCaseType = MapManager.Instance.GetCaseType(ResultGridCase);
        if (IsCaseCompatible(destinationCaseType))
        {
            HideFOV();

            FXManager.Instance.PlayTeleportStartParticles(transform.position);

            // The idle squash is cancelled and the body reset to unit scale, so the idle tween
            // does not run alongside the shrink.
            CancelIdle();
            Interactable interactWith = MapManager.Instance.GetMovableOnCase(ResultGridCase);
            ltBodyid = LeanTween.scale(m_Body, Vector3.zero, this.TimeBetweenPathSteps / 2f).setOnComplete(
                (object w) =>
                {
                    if (interactWith != null)
                    {
                        ApplyInteractionTeleportRelative(interactWith, (int)relativeMovement.x, (int)relativeMovement.y, (int)relativeMovement.z, destinationCaseType);
                    }
                    else
                    {
                        ApplyTeleportRelative((int)relativeMovement.x, (int)relativeMovement.y, (int)relativeMovement.z, destinationCaseType);
                    }
                }).id;
        }
        else
        {
            Debug.Log("CANCELING INCOMPATIBLE CASE : " + destinationCaseType);
            CancelMovement(x, y, z);
        }
        differentTouch = false;
    }

    /// <summary>
    /// Same strict climb rule as the move methods, measured from this object's current Y.
    /// Pathfinding applies it to every neighbour.
    /// </summary>
    public virtual bool IsHeightCompatible(float height)
    {
        if (height - transform.position.y < MaxClimbHeight)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty hook called after a step, a bump or a teleport finishes.
    /// </summary>
    public virtual void SendMovementEvent()
    {

    }

    /// <summary>
    /// True for a short window after a step or dash starts. A new step inside that window counts as
    /// running and skips the end-of-step pause. Each Apply call cancels and re-arms
    /// CancelRepeating, so the window lasts one scaled step plus 0.1 s from the latest start.
    /// </summary>
    private bool repeatingMovement;
    /// <summary>
    /// Same tween scheme as ApplyMovementRelative, but with the dash sound and the dash animation.
    /// It does not set running, and its repeat window is gated by dashingAllowed instead of
    /// runningAllowed.
    /// </summary>
    public void ApplyDashMovementRelative(int x, int y, int z, CaseType destinationCaseType)
    {
        this.CancelInvoke("CancelRepeating");
        this.RotateTowards(x, y, z);
        Vector3 destinationGridCase = CurrentGridCase + new Vector3(x, y, z);
        m_NextMovement = Vector3.zero;
        float heightToDestination = MapManager.Instance.GetCaseHeight(destinationGridCase);
        Vector3 destinationRealWorld = GridElement.GetRealWorldPositionFromGridCase(destinationGridCase);
        destinationRealWorld.y = heightToDestination;
        // fallHeight is the drop measured in case heights, with a minimum of 1, so longer drops
        // take longer. Example: a two-case drop at 0.5 s and multiplier 1 gives 0.8 s of travel
        // plus a 0.2 s hold. Level steps and climbs give 1.
        float fallHeight = Mathf.Max(1, ((transform.position.y - heightToDestination) / GridElement.CaseScale.y));
        SoundManager.Instance.Play(m_Dash);
        inMotion = true;
        if (!repeatingMovement)
        {
            LeanTween.move(this.m_SelfGameObject, destinationRealWorld, MovementAnimationDuration * MovementMultiplier * fallHeight * 0.8f).setOnComplete((object part2) =>
            {
                LeanTween.move(this.m_SelfGameObject, this.transform.position, MovementAnimationDuration * MovementMultiplier * fallHeight * 0.2f).setOnComplete(QueuedMovement);
            });
            PlayMovementAnimation(x, y, z, destinationCaseType, false, true);
        }
        else
        {
            LeanTween.move(this.m_SelfGameObject, destinationRealWorld, MovementAnimationDuration * MovementMultiplier * fallHeight * 0.8f).setOnComplete(QueuedMovement);
            PlayMovementAnimation(x, y, z, destinationCaseType, true, true);
        }

        if (OnMovableAboutToMove != null)
        {
            OnMovableAboutToMove(destinationRealWorld, (MovementAnimationDuration * MovementMultiplier * fallHeight));
        }
        if (dashingAllowed)
        {
            repeatingMovement = true;
        }
        this.Invoke("CancelRepeating", MovementAnimationDuration * MovementMultiplier + 0.1f);
    }


    /// <summary>
    /// Turns toward the step, then tweens to the destination case at its map height. A first step
    /// travels for 80% of the scaled time, then runs a 20% tween to its own position as a pause
    /// before QueuedMovement. A step inside the repeat window is marked running and goes straight
    /// to QueuedMovement after the 80% travel, so held input chains steps faster.
    /// </summary>
    public virtual void ApplyMovementRelative(int x, int y, int z, CaseType destinationCaseType)
    {
        this.CancelInvoke("CancelRepeating");
        this.RotateTowards(x, y, z);
        Vector3 destinationGridCase = CurrentGridCase + new Vector3(x, y, z);
        m_NextMovement = Vector3.zero;
        float heightToDestination = MapManager.Instance.GetCaseHeight(destinationGridCase);
        Vector3 destinationRealWorld = GridElement.GetRealWorldPositionFromGridCase(destinationGridCase);
        destinationRealWorld.y = heightToDestination;
        float fallHeight = Mathf.Max(1, ((transform.position.y - heightToDestination) / GridElement.CaseScale.y));

        inMotion = true;
        if (!repeatingMovement)
        {
            LeanTween.move(this.m_SelfGameObject, destinationRealWorld, MovementAnimationDuration * MovementMultiplier * fallHeight * 0.8f).setOnComplete((object part2) =>
            {
                // transform.position is read when the first tween ends, which is the destination,
                // so this tween only waits in place.
                LeanTween.move(this.m_SelfGameObject, this.transform.position, MovementAnimationDuration * MovementMultiplier * fallHeight * 0.2f).setOnComplete(QueuedMovement);
            });
            PlayMovementAnimation(x, y, z, destinationCaseType, false);
        }
        else
        {
            running = true;
            LeanTween.move(this.m_SelfGameObject, destinationRealWorld, MovementAnimationDuration * MovementMultiplier * fallHeight * 0.8f).setOnComplete(QueuedMovement);
            PlayMovementAnimation(x, y, z, destinationCaseType, true);
        }

        // Listeners get the full scaled duration, not the 80% travel time.
        if (OnMovableAboutToMove != null)
        {
            OnMovableAboutToMove(destinationRealWorld, (MovementAnimationDuration * MovementMultiplier * fallHeight));
        }
        if (runningAllowed)
        {
            repeatingMovement = true;
        }
        // Re-arming here restarts the repeat window from this step's start.
        this.Invoke("CancelRepeating", MovementAnimationDuration * MovementMultiplier + 0.1f);
    }

    /// <summary>
    /// Snaps to the destination, cancels the body tween tracked by ltBodyid, and grows the body
    /// back to unit scale over the other half of TimeBetweenPathSteps before restarting idle. The
    /// movement event and OnMovableAboutToMove fire immediately, with a duration of 0.
    /// </summary>
    public void ApplyTeleportRelative(int x, int y, int z, CaseType destinationCaseType)
    {
        Vector3 destinationGridCase = CurrentGridCase + new Vector3(x, y, z);
        m_NextMovement = Vector3.zero;
        float heightToDestination = MapManager.Instance.GetCaseHeight(destinationGridCase);
        Vector3 destinationRealWorld = GridElement.GetRealWorldPositionFromGridCase(destinationGridCase);
        destinationRealWorld.y = heightToDestination;

        transform.position = destinationRealWorld;

        if (ltBodyid != -1)
        {
            LeanTween.cancel(ltBodyid);
        }
        FXManager.Instance.PlayTeleportEndParticles(transform.position);

        ltBodyid = LeanTween.scale(m_Body, Vector3.one, this.TimeBetweenPathSteps / 2f).setOnComplete(
            (object w) =>
            {
                StartIdle();
            }).id;
        SendMovementEvent();

        if (OnMovableAboutToMove != null)
        {
            OnMovableAboutToMove(destinationRealWorld, 0);
        }
    }

    /// <summary>
    /// Invoked by name after each step or dash. It closes the repeat window, so the next step
    /// starts as a walk.
    /// </summary>
    public void CancelRepeating()
    {
        repeatingMovement = false;
    }

    /// <summary>
    /// Feedback for a blocked step: restores the body from its crouch, turns toward the blocked
    /// direction, clears the queue and plays a bump. The movement event fires only after the bump
    /// tween finishes.
    /// </summary>
    public void CancelMovement(int x, int y, int z)
    {
        LeanTween.scaleY(m_Body, 1, 0.2f);
        this.RotateTowards(x, y, z);
        Vector3 destinationGridCase = CurrentGridCase + new Vector3(x, y, z);
        m_NextMovement = Vector3.zero;
        float heightFromSelf = MovementJumpHeight;
        // The bump goes to the midpoint between the two cases and ping-pongs back once, a hop of
        // MovementJumpHeight above the current height.
        Vector3 destinationRealWorld = (GridElement.GetRealWorldPositionFromGridCase(CurrentGridCase) + GridElement.GetRealWorldPositionFromGridCase(destinationGridCase)) / 2;
        destinationRealWorld.y = transform.position.y + heightFromSelf;
        // Each leg of the bump takes half a scaled step, for example 0.25 s at 0.5 s with
        // multiplier 1.
        LeanTween.move(this.m_SelfGameObject, destinationRealWorld, (MovementAnimationDuration * MovementMultiplier / 2f)).setLoopPingPong(1).setOnComplete(this.SendMovementEvent);
        SoundManager.Instance.Play(m_CancelMovement);
    }

    /// <summary>
    /// Completion callback of every step and dash tween. It fires the movement event, refreshes the
    /// detection field, then tries the queued step or clears the motion flags. A queued step that
    /// moves ends in this same callback, so queued steps can chain.
    /// </summary>
    public void QueuedMovement()
    {
        this.SendMovementEvent();
        UpdateFOV();

        // When running is not allowed the queue is discarded, so each step needs its own input.
        if (!runningAllowed)
        {
            m_NextMovement = Vector3.zero;
        }

        if (m_NextMovement != Vector3.zero)
        {
            TryMoveToCaseRelative(m_NextMovement);
        }
        else
        {
            ResetMotionState();
        }
    }

    /// Updates movableObject motion state when the interaction is finished
    public void ResetMotionState()
    {
        inMotion = false;
        running = false;
        dashing = false;
    }

    /// <summary>
    /// Called instead of moving when the destination holds a movable. A dash also calls it with a
    /// zero offset for every movable it crosses. It is empty here.
    /// </summary>
    public virtual void ApplyInteractionRelative(Interactable interaction, int x, int y, int z, CaseType _destinationCaseType)
    {

    }

    public virtual void ApplyInteractionTeleportRelative(Interactable interaction, int x, int y, int z, CaseType _destinationCaseType)
    {

    }

    /// <summary>
    /// Because this version accepts no case, every move, dash and teleport is refused and
    /// pathfinding finds no neighbours unless a subclass overrides it.
    /// </summary>
    public virtual bool IsCaseCompatible(CaseType caseType)
    {
        Debug.LogError("THIS FUNCTION MUST BE OVERRIDEN");
        return false;
    }

    /// <summary>
    /// A dash can be charged only on a FREE case or a HIDING_SPOT; water and other types block the
    /// charge.
    /// </summary>
    public virtual bool IsDashCompatible(CaseType t)
    {
        if (t == CaseType.FREE || t == CaseType.HIDING_SPOT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public virtual bool IsMoving()
    {
        return inMotion;
    }

    public virtual bool IsRunning()
    {
        return running;
    }

    public virtual bool IsDashing()
    {
        return dashing;
    }

    public void AllowMovements()
    {
        motionAllowed = true;
    }

    public void PreventMovements()
    {
        motionAllowed = false;
    }

    /// <summary>
    /// runningAllowed is read by ApplyMovementRelative and QueuedMovement, and dashingAllowed by
    /// the dash gesture and ApplyDashMovementRelative.
    /// </summary>
    public void AllowRunning()
    {
        runningAllowed = true;
    }

    public void PreventRunning()
    {
        runningAllowed = false;
    }

    public void AllowDashing()
    {
        dashingAllowed = true;
    }

    public void PreventDashing()
    {
        dashingAllowed = false;
    }

    public void HideFOV()
    {
        if (m_FieldOfDetection != null)
        {
            m_FieldOfDetection.HideSelfAndChildren();
        }
    }

    public void UpdateFOV()
    {
        UpdateFOV(false);
    }

    private Vector3 selfGridCase;
    /// <summary>
    /// Does nothing while forced off. Otherwise it shows the detection field at this object's
    /// height and grid case. Without forceUpdate, the field is shown only when this object is less
    /// than MAXIMUM_DEPTH_OF_FIELD_CASES ahead of the player's cached z.
    /// </summary>
    public void UpdateFOV(bool forceUpdate)
    {
        if (FOVisOff)
        {
            return;
        }

        if (m_FieldOfDetection != null && m_FieldOfDetection.enabled)
        {
            selfGridCase = CurrentGridCase;

            if (forceUpdate)
            {
                m_FieldOfDetection.TryShowSelfAndChildren(this.transform.position.y, (int)selfGridCase.x, (int)selfGridCase.y, (int)selfGridCase.z);
            }
            else
            {
                if (selfGridCase.z < PlayerControl.CachedGridCase.z + MapManager.MAXIMUM_DEPTH_OF_FIELD_CASES)
                {
                    m_FieldOfDetection.TryShowSelfAndChildren(this.transform.position.y, (int)selfGridCase.x, (int)selfGridCase.y, (int)selfGridCase.z);
                }
            }

            // Once the player is more than 50 cases past this object, it stops all its tweens,
            // idle, path and scheduled calls and unsubscribes from player and clone movement, so
            // it no longer reacts to movement.
            if (PlayerControl.CachedGridCase.z > selfGridCase.z + 50)
            {
                LeanTween.cancel(this.m_SelfGameObject);
                LeanTween.cancel(this.m_Body);
                this.CancelIdle();

                PlayerClone.OnCloneMovement -= this.UpdateFOV;
                PlayerControl.OnPlayerMovement -= this.UpdateFOV;
                this.CancelInvoke("MoveToNextPathStep");
                this.CancelInvoke("UpdateFOV");
                this.CancelInvoke("ArrivedAtCurrentDestination");
            }
        }
    }

    /// <summary>
    /// Scheduled by running steps. It returns the body, head and arms to neutral over 40% of a
    /// scaled step and restarts idle only when a costume is set.
    /// </summary>
    public void SettleAnimation()
    {
        LeanTween.rotateLocal(this.m_Body, new Vector3(0, 0, 0), MovementAnimationDuration * MovementMultiplier * 0.4f);

        if (m_Costume != null)
        {
            //Head
            if (m_Costume.m_Head != null)
            {
                LeanTween.rotateLocal(m_Costume.m_Head, new Vector3(0f, 0f, 0f), MovementAnimationDuration * MovementMultiplier * 0.4f);
            }

            //Arms
            if (ltArmLid != -1)
            {
                LeanTween.cancel(ltArmLid);
            }
            if (ltArmRid != -1)
            {
                LeanTween.cancel(ltArmRid);
            }
            // Clearing the arm ids lets the next running step raise the arms again.
            ltArmLid = -1;
            LeanTween.rotateLocal(m_Costume.m_Arm_L, new Vector3(0f, 0f, 0f), MovementAnimationDuration * MovementMultiplier * 0.4f);

            ltArmRid = -1;
            LeanTween.rotateLocal(m_Costume.m_Arm_R, new Vector3(0f, 0f, 0f), MovementAnimationDuration * MovementMultiplier * 0.4f);

            StartIdle();
        }
    }

    protected int ltIdleAnim = -1;
    /// <summary>
    /// Cancels both idle loops and restarts the breathing loop with a random first delay of 0.1–2 s
    /// and a random period of 2–3 s, picked once per call. One cycle lasts 2 s, so it finishes
    /// before the next one starts.
    /// </summary>
    public void StartIdle()
    {
        CancelInvoke("IdleAnim");
        CancelInvoke("IdleDeath");
        InvokeRepeating("IdleAnim", UnityEngine.Random.Range(0.1f, 2f), UnityEngine.Random.Range(2f, 3f));
    }

    public void StartIdleDeath()
    {
        CancelInvoke("IdleAnim");
        CancelInvoke("IdleDeath");
        InvokeRepeating("IdleDeath", UnityEngine.Random.Range(0.1f, 2f), UnityEngine.Random.Range(2f, 3f));
    }

    /// <summary>
    /// Squashes the body to 0.9 height over 1 s and back over 1 s. ltIdleAnim is updated so a
    /// cancel always targets the running half.
    /// </summary>
    public void IdleAnim()
    {
        if (ltIdleAnim != -1)
        {
            LeanTween.cancel(ltIdleAnim);
        }
        ltIdleAnim = LeanTween.scaleY(this.m_Body, 0.9f, 1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
            (object w) =>
            {
                ltIdleAnim = LeanTween.scaleY(this.m_Body, 1f, 1f).setEase(LeanTweenType.easeInOutCubic).id;
            }).id;
    }

    /// <summary>
    /// Same cycle as IdleAnim but on the Z scale. Both share ltIdleAnim, so starting either one
    /// cancels the other's tween.
    /// </summary>
    public void IdleDeath()
    {
        if (ltIdleAnim != -1)
        {
            LeanTween.cancel(ltIdleAnim);
        }
        ltIdleAnim = LeanTween.scaleZ(this.m_Body, 0.9f, 1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
            (object w) =>
            {
                ltIdleAnim = LeanTween.scaleZ(this.m_Body, 1f, 1f).setEase(LeanTweenType.easeInOutCubic).id;
            }).id;
    }

    /// <summary>
    /// Stops the idle tween and the IdleAnim loop and snaps the body to unit scale, which also ends
    /// any crouch or squash.
    /// </summary>
    public void CancelIdle()
    {
        if (ltIdleAnim != -1)
        {
            LeanTween.cancel(ltIdleAnim);
        }
        CancelInvoke("IdleAnim");
        this.m_Body.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Target grid case used by MoveAlongPath.
    /// </summary>
    public Vector3 DEBUG_DestinationCase;
    public virtual void PlayMovementAnimation(int x, int y, int z, CaseType destinationCaseType, bool running)
    {
        this.PlayMovementAnimation(x, y, z, destinationCaseType, running, false);
    }

    /// <summary>
    /// LeanTween ids kept so later animations can cancel them; -1 means none. The arm ids stay set
    /// until SettleAnimation clears them, so the arms are raised only once during a run.
    /// </summary>
    protected int ltArmLid = -1;
    protected int ltArmRid = -1;
    protected int ltBodyid = -1;
    /// <summary>
    /// Plays the visual and audio part of a step, chosen by the destination case type and the case
    /// being left. Running adds a forward body lean, a backward head tilt and raised arms.
    /// </summary>
    public virtual void PlayMovementAnimation(int x, int y, int z, CaseType destinationCaseType, bool running, bool dashing)
    {
        CancelIdle();
        if (running)
        {
            if (ltBodyid != -1)
            {
                LeanTween.cancel(ltBodyid);
            }
            ltBodyid = LeanTween.rotateLocal(this.m_Body, new Vector3(25, 0, 0), MovementAnimationDuration * MovementMultiplier * 0.4f).id;

            if (m_Costume != null)
            {
                if (m_Costume.m_Head != null)
                {
                    LeanTween.rotateLocal(m_Costume.m_Head, new Vector3(-25, 0, 0), MovementAnimationDuration * MovementMultiplier * 0.4f);
                }

                if (ltArmLid == -1 && m_Costume.m_Arm_L != null)
                {
                    ltArmLid = LeanTween.rotateLocal(m_Costume.m_Arm_L, new Vector3(75f, 0f, 0f), MovementAnimationDuration * MovementMultiplier * 0.4f).id;
                }
                if (ltArmRid == -1 && m_Costume.m_Arm_R != null)
                {
                    ltArmRid = LeanTween.rotateLocal(m_Costume.m_Arm_R, new Vector3(75f, 0f, 0f), MovementAnimationDuration * MovementMultiplier * 0.4f).id;
                }
            }

            // Each running step pushes SettleAnimation back, so the pose settles 1.1 scaled steps
            // after the last running step.
            this.CancelInvoke("SettleAnimation");
            if (running)
            {
                this.Invoke("SettleAnimation", MovementAnimationDuration * MovementMultiplier * 1.1f);
            }
            else
            {
                this.Invoke("SettleAnimation", MovementAnimationDuration * MovementMultiplier * 1f);
            }
        }

        // A new step cancels pending water transitions, so the actor does not submerge or dive in
        // the middle of a later move.
        this.CancelInvoke("Dive");
        this.CancelInvoke("BecomeSubmerged");

        switch (destinationCaseType)
        {
            case CaseType.OBSTACLE:
                break;
            case CaseType.LOW_OBSTACLE:
                break;
            case CaseType.BREAKABLE:
            case CaseType.FREE:
                if (TubaGO != null)
                {
                    TubaGO.SetActive(false);
                }
                // currentCaseType still holds the case being left, which is how leaving water is
                // detected. Stepping out of water is a full hop, and WaterState returns to NORMAL
                // only on landing. The hop's two 40% halves match the 80% travel tween.
                if (currentCaseType == CaseType.WATER || currentCaseType == CaseType.WATER_HIDING_SPOT)
                {
                    if (running)
                    {
                        SoundManager.Instance.Play(m_RunMovement);
                    }
                    else
                    {
                        SoundManager.Instance.Play(m_StartMovementFromGround);
                    }
                    LeanTween.scaleY(m_Body, 1.05f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInOutCubic);
                    LeanTween.moveLocalY(this.m_Body, MovementJumpHeight, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
                        (object part2) =>
                        {

                            LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInOutCubic);
                            LeanTween.moveLocalY(this.m_Body, 0, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
                                (object part3) =>
                                {
                                    if (GroundWalkingParticleSystem != null)
                                    {
                                        GroundWalkingParticleSystem.Play();
                                    }
                                    this.StartIdle();
                                    WaterState = MovableState.NORMAL;
                                    SoundManager.Instance.Play(m_EndMovementOnGround);
                                });

                        });
                }
                else
                {
                    WaterState = MovableState.NORMAL;
                    // The dash flattens the body to zero height over 20% of a step, keeps it flat
                    // for 60%, then restores it over 20%, so the actor is invisible for most of
                    // the slide.
                    if (dashing)
                    {
                        SoundManager.Instance.Play(m_Dash);
                        LeanTween.scaleY(m_Body, 0f, MovementAnimationDuration * MovementMultiplier * 0.2f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
                        (object part2) =>
                        {
                            LeanTween.scaleY(m_Body, 0, MovementAnimationDuration * MovementMultiplier * 0.6f).setOnComplete(
                            (object part3) =>
                            {
                                LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration * MovementMultiplier * 0.2f);
                                this.StartIdle();
                            });
                        });


                    }
                    else
                    {
                        if (running)
                        {
                            SoundManager.Instance.Play(m_RunMovement);
                        }
                        else
                        {
                            SoundManager.Instance.Play(m_StartMovementFromGround);
                        }

                        // A running step hops only a third of MovementJumpHeight with a light 1.05
                        // stretch. A walking step hops the full height with a 1.25 stretch and a
                        // short 0.9 squash after landing.
                        if (running)
                        {
                            LeanTween.scaleY(m_Body, 1.05f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInOutCubic);
                            LeanTween.moveLocalY(this.m_Body, MovementJumpHeight / 3f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
                        (object part1) =>
                        {
                            LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInOutCubic);
                            LeanTween.moveLocalY(this.m_Body, 0, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
                            (object part2) =>
                            {
                                if (GroundWalkingParticleSystem != null)
                                {
                                    GroundWalkingParticleSystem.Play();
                                }
                                this.StartIdle();
                                SoundManager.Instance.Play(m_EndMovementOnGround);
                            }
                            );
                        });
                        }
                        else
                        {
                            if (m_Body != null)
                            {
                                LeanTween.scaleY(m_Body, 1.25f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInOutCubic);
                            }
                            LeanTween.moveLocalY(this.m_Body, MovementJumpHeight, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
                                (object part1) =>
                                {

                                    LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInOutCubic);
                                    SoundManager.Instance.Play(m_EndMovementOnGround);
                                    LeanTween.moveLocalY(this.m_Body, 0, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
                                        (object part2) =>
                                        {
                                            if (GroundWalkingParticleSystem != null)
                                            {
                                                GroundWalkingParticleSystem.Play();
                                            }
                                            this.StartIdle();

                                            LeanTween.scaleY(m_Body, 0.9f, MovementAnimationDuration * MovementMultiplier * 0.1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
                                            (object part3) =>
                                            {
                                                LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration * MovementMultiplier * 0.1f).setEase(LeanTweenType.easeInOutCubic);
                                            });
                                        }
                                    );
                                });


                        }
                    }
                }
                break;
            // Entering a bush only plays its sound and particles; no hop tween is started.
            case CaseType.HIDING_SPOT:
                SoundManager.Instance.Play(m_MovementInBush);
                FXManager.Instance.PlayBushParticles(transform.position);
                break;
            case CaseType.WATER:
            case CaseType.WATER_HIDING_SPOT:
                // Water drives the stealth cycle. From NORMAL the actor hops, BecomeSubmerged runs
                // one scaled step plus 0.1 s later, and Dive follows TimeBeforeDiving after that.
                // From SUBMERGED a dive is scheduled again. From HIDDEN the actor rises to
                // SUBMERGED at once and dives again after TimeBeforeDiving.
                switch (WaterState)
                {
                    case MovableState.NORMAL:
                        if (m_Body != null)
                        {
                            SoundManager.Instance.Play(m_StartMovementFromWater);
                            if (running)
                            {
                                LeanTween.moveLocalY(this.m_Body, MovementJumpHeight, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
                            (object part2) =>
                            {
                                LeanTween.moveLocalY(this.m_Body, 0, MovementAnimationDuration * MovementMultiplier * 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
                                (object part3) =>
                                {
                                    if (WaterWalkingParticleSystem != null)
                                    {
                                        WaterWalkingParticleSystem.Play();
                                    }

                                    SoundManager.Instance.Play(m_EndMovementOnWater);
                                });
                            });
                            }
                            else
                            {
                                LeanTween.moveLocalY(this.m_Body, MovementJumpHeight, MovementAnimationDuration * MovementMultiplier * 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
                            (object part2) =>
                            {
                                LeanTween.moveLocalY(this.m_Body, 0, MovementAnimationDuration * MovementMultiplier * 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(
                                (object part3) =>
                                {
                                    if (WaterWalkingParticleSystem != null)
                                    {
                                        WaterWalkingParticleSystem.Play();
                                    }
                                    SoundManager.Instance.Play(m_EndMovementOnWater);

                                });

                            });
                            }
                        }
                        this.Invoke("BecomeSubmerged", MovementAnimationDuration * MovementMultiplier + 0.1f);
                        break;
                    case MovableState.SUBMERGED:
                        this.Invoke("Dive", TimeBeforeDiving);
                        SoundManager.Instance.Play(m_Swimming);
                        break;
                    case MovableState.HIDDEN:
                        this.BecomeSubmerged();
                        SoundManager.Instance.Play(m_Swimming);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        // Updated only after the switch, because the checks above need the case being left.
        this.currentCaseType = destinationCaseType;
        this.UpdateFOV();
    }

    /// <summary>
    /// Lowers the body to YOffsetWhenSubmerged, hides TubaGO, stops idle and schedules Dive. The
    /// submerge sound is skipped when rising from HIDDEN.
    /// </summary>
    public void BecomeSubmerged()
    {
        if (WaterState != MovableState.HIDDEN)
        {
            SoundManager.Instance.Play(m_Submerge);
        }

        WaterState = MovableState.SUBMERGED;
        if (m_Body != null)
        {
            LeanTween.moveLocalY(this.m_Body, YOffsetWhenSubmerged, 0.1f).setEase(LeanTweenType.easeOutBounce);
        }
        this.Invoke("Dive", TimeBeforeDiving);
        if (TubaGO != null)
        {
            TubaGO.SetActive(false);
        }
        CancelIdle();
    }

    /// <summary>
    /// Final stealth state: shows TubaGO, lowers the body to YOffsetWhenHidden, plays the dive
    /// sound and resumes idle.
    /// </summary>
    public void Dive()
    {
        if (TubaGO != null)
        {
            TubaGO.SetActive(true);
        }

        WaterState = MovableState.HIDDEN;
        if (m_Body != null)
        {
            LeanTween.moveLocalY(this.m_Body, YOffsetWhenHidden, 0.1f).setEase(LeanTweenType.easeInOutCubic);
        }
        SoundManager.Instance.Play(m_Diving);
        // Fires on every dive of the player, including re-dives after swimming while hidden.
        if (ActorType == ActorType.PLAYER)
            EventManager.Instance.FireEvent(EventType.UNDERWATER);
        StartIdle();
    }

    public List<PathNode> FindPathTo(Vector3 t)
    {
        return FindPathTo((int)t.x, (int)t.y, (int)t.z);
    }

    /// <summary>
    /// The search starts at this object's grid case, and the destination node is passed as the
    /// target of every node. It returns null when the root equals the destination or when no path
    /// is found.
    /// </summary>
    public virtual List<PathNode> FindPathTo(int x, int y, int z)
    {
        List<PathNode> open = new List<PathNode>();
        List<PathNode> closed = new List<PathNode>();
        PathNode destination = new PathNode(null, x, y, z, null);
        PathNode root = new PathNode(null, (int)this.CurrentGridCase.x, (int)this.CurrentGridCase.y, (int)this.CurrentGridCase.z, destination);

        if (destination == root)
        {
            return null;
        }

        open.Add(root);

        return _findPathTo(open, closed, destination);
    }

    /// <summary>
    /// Performs one expansion per call and recurses until the destination is taken or the open list
    /// is empty. The open node with the lowest CostToReach is chosen, the earliest one on ties. It
    /// is moved to the closed list and, if it equals the destination, returned as a full path.
    /// </summary>
    protected List<PathNode> _findPathTo(List<PathNode> open, List<PathNode> closed, PathNode destination)
    {
        if (open.Count == 0)
        {
            Debug.LogError(this.name + " NO PATH FOUND");
            return null;
        }
        PathNode currentNode = open[0];

        for (int i = 0; i < open.Count; i++)
        {
            if (open[i].CostToReach < currentNode.CostToReach)
            {
                currentNode = open[i];
            }
        }
        closed.Add(currentNode);
        open.Remove(currentNode);
        if (currentNode.Equals(destination))
        {
            return currentNode.GetFullPathFromNode();
        }
        var reachableNodes = GetReachableNodes(currentNode);

        foreach (var node in reachableNodes)
        {
            if (closed.Contains(node))
            {
                continue;
            }
            else if (node.CostToReach > 300)
            {
                // Neighbours with a cost above 300 are dropped, which bounds how far the search
                // spreads.
                continue;
            }
            else if (!open.Contains(node))
            {
                open.Add(node);
            }
            else
            {
                PathNode storedNode = null;
                for (int i = 0; i < open.Count; i++)
                {
                    if (open[i].Equals(node))
                    {
                        storedNode = open[i];
                    }
                }

                if (storedNode == null)
                {
                    Debug.LogError("Error : couldn't find PathNode in open list");
                }

                // An already open neighbour reached more cheaply is given the current node as
                // parent, with G set to the current node's G plus 10 and the total cost
                // recomputed.
                if (storedNode.G_MovementCost > node.G_MovementCost)
                {
                    storedNode.Parent = currentNode;
                    storedNode.G_MovementCost = currentNode.G_MovementCost + 10;
                    storedNode.CostToReach = storedNode.G_MovementCost + storedNode.H_HeuristicCost;
                }
            }
        }

        return _findPathTo(open, closed, destination);

    }

    /// <summary>
    /// Checks the four horizontal neighbours (+x, -x, +z, -z) at the same Y. Each must have a
    /// compatible case type and pass the climb rule, which is measured from this object's current
    /// height and not from the node being expanded.
    /// </summary>
    protected List<PathNode> GetReachableNodes(PathNode fromThisNode)
    {
        List<PathNode> nodes = new List<PathNode>();

        CaseType destinationCaseType = MapManager.Instance.GetCaseType(fromThisNode.X + 1, fromThisNode.Y, fromThisNode.Z);
        float heightToDestination = MapManager.Instance.GetCaseHeight(fromThisNode.X + 1, fromThisNode.Y, fromThisNode.Z);
        if (IsCaseCompatible(destinationCaseType) && IsHeightCompatible(heightToDestination))
        {
            nodes.Add(new PathNode(fromThisNode, fromThisNode.X + 1, fromThisNode.Y, fromThisNode.Z, fromThisNode.Destination));
        }

        destinationCaseType = MapManager.Instance.GetCaseType(fromThisNode.X - 1, fromThisNode.Y, fromThisNode.Z);
        heightToDestination = MapManager.Instance.GetCaseHeight(fromThisNode.X - 1, fromThisNode.Y, fromThisNode.Z);
        if (IsCaseCompatible(destinationCaseType) && IsHeightCompatible(heightToDestination))
        {
            nodes.Add(new PathNode(fromThisNode, fromThisNode.X - 1, fromThisNode.Y, fromThisNode.Z, fromThisNode.Destination));
        }

        destinationCaseType = MapManager.Instance.GetCaseType(fromThisNode.X, fromThisNode.Y, fromThisNode.Z + 1);
        heightToDestination = MapManager.Instance.GetCaseHeight(fromThisNode.X, fromThisNode.Y, fromThisNode.Z + 1);
        if (IsCaseCompatible(destinationCaseType) && IsHeightCompatible(heightToDestination))
        {
            nodes.Add(new PathNode(fromThisNode, fromThisNode.X, fromThisNode.Y, fromThisNode.Z + 1, fromThisNode.Destination));
        }

        destinationCaseType = MapManager.Instance.GetCaseType(fromThisNode.X, fromThisNode.Y, fromThisNode.Z - 1);
        heightToDestination = MapManager.Instance.GetCaseHeight(fromThisNode.X, fromThisNode.Y, fromThisNode.Z - 1);
        if (IsCaseCompatible(destinationCaseType) && IsHeightCompatible(heightToDestination))
        {
            nodes.Add(new PathNode(fromThisNode, fromThisNode.X, fromThisNode.Y, fromThisNode.Z - 1, fromThisNode.Destination));
        }

        return nodes;
    }

    /// <summary>
    /// Plans a path to DEBUG_DestinationCase and starts following it. A null path goes straight to
    /// ArrivedAtCurrentDestination.
    /// </summary>
    public void MoveAlongPath()
    {
        m_MainPath = FindPathTo(DEBUG_DestinationCase);
        MoveToNextPathStep();
    }

    /// <summary>
    /// Self-rescheduling loop that takes one step every TimeBetweenPathSteps × MovementMultiplier
    /// seconds and calls ArrivedAtCurrentDestination once the path is null or empty.
    /// </summary>
    public virtual void MoveToNextPathStep()
    {
        // Wait while the Movable is beyond the player's field of depth
        if ((transform.position.z * GridElement.CaseScaleInv.z) > PlayerControl.CachedGridCase.z + MapManager.MAXIMUM_DEPTH_OF_FIELD_CASES)
        {
            Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);
        }
        else if (m_MainPath != null && m_MainPath.Count > 0)
        {
            // Converts the next node to an offset from the current case. The node is removed
            // whether or not the step succeeds, so a refused step is not retried.
            PathNode nextStep = m_MainPath[0];
            Vector3 nextMove = new Vector3(nextStep.X - CurrentGridCase.x, nextStep.Y - CurrentGridCase.y, nextStep.Z - CurrentGridCase.z);
            TryMoveToCaseRelative(nextMove);
            m_MainPath.RemoveAt(0);
            Invoke("MoveToNextPathStep", TimeBetweenPathSteps * MovementMultiplier);
        }
        else
        {
            this.ArrivedAtCurrentDestination();
        }
    }

    public virtual void ArrivedAtCurrentDestination()
    {
        Debug.LogWarning("You should override this function.");
    }

    /// <summary>
    /// Shown in Awake and on Dive, and hidden on BecomeSubmerged and when stepping onto a FREE or
    /// BREAKABLE case.
    /// </summary>
    public GameObject TubaGO;

    [SerializeField]
    protected bool m_IsConfused = false;
    public bool IsConfused
    {
        get
        {
            return m_IsConfused;
        }
    }
    public GameObject m_ConfusedEffectGO;

    /// <summary>
    /// MobileControls reads the confusion flag: it swaps left and right and blocks the dash charge.
    /// The effect object grows in from zero scale over 0.5 s.
    /// </summary>
    public void StartConfusion()
    {
        m_IsConfused = true;
        m_ConfusedEffectGO.SetActive(true);
        m_ConfusedEffectGO.transform.localScale = Vector3.zero;
        LeanTween.scale(m_ConfusedEffectGO, Vector3.one, 0.5f);
    }

    /// <summary>
    /// The effect object is deactivated only after its 0.5 s shrink finishes.
    /// </summary>
    public void StopConfusion()
    {
        m_IsConfused = false;
        LeanTween.scale(m_ConfusedEffectGO, Vector3.zero, 0.5f).setOnComplete(
            (object w) =>
            {
                m_ConfusedEffectGO.SetActive(false);
            });
    }

    [SerializeField]
    protected bool m_IsSlowedDown = false;
    public bool IsSlowedDown
    {
        get
        {
            return m_IsSlowedDown;
        }
    }
    public GameObject m_SlowedDownEffectGO;

    /// <summary>
    /// Sets the base multiplier to 3, which triples every step, turn and path delay, and blocks the
    /// dash charge. StopSlowDown sets it back to 1, replacing whatever value it held.
    /// </summary>
    public void StartSlowDown()
    {
        m_IsSlowedDown = true;
        m_MovementMultiplier = 3f;
        m_SlowedDownEffectGO.SetActive(true);
        m_SlowedDownEffectGO.transform.localScale = Vector3.zero;
        LeanTween.scale(m_SlowedDownEffectGO, Vector3.one, 0.5f);
    }

    public void StopSlowDown()
    {
        m_IsSlowedDown = false;
        m_MovementMultiplier = 1;
        LeanTween.scale(m_SlowedDownEffectGO, Vector3.zero, 0.5f).setOnComplete(
            (object w) =>
            {
                m_SlowedDownEffectGO.SetActive(false);
            });
    }

    [SerializeField]
    protected bool m_IsBurning = false;
    public bool IsBurning
    {
        get
        {
            return m_IsBurning;
        }
    }
    public GameObject m_BurningEffectGO;

    /// <summary>
    /// Burning only sets m_IsBurning and shows its effect object; the movement code here does not
    /// read the flag.
    /// </summary>
    public void StartBurning()
    {
        m_IsBurning = true;
        m_BurningEffectGO.SetActive(true);
        m_BurningEffectGO.transform.localScale = Vector3.zero;
        LeanTween.scale(m_BurningEffectGO, Vector3.one, 0.5f);
    }

    public void StopBurning()
    {
        m_IsBurning = false;
        LeanTween.scale(m_BurningEffectGO, Vector3.zero, 0.5f).setOnComplete(
            (object w) =>
            {
                m_BurningEffectGO.SetActive(false);
            });
    }
}
