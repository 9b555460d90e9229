/*
 * Drives a grid enemy that patrols a list of path steps, reacts to sounds and bomb blasts, moves
 * through suspicious and alerted states, and dies through TryKill. Start subscribes the event
 * handlers, snaps the enemy to its case height and calls TryFindPathToNextPatrolStep, which builds
 * m_MainPath to the current patrol step and hands off to MoveToNextPathStep.
 * ArrivedAtCurrentDestination then plays that step's actions one Invoke at a time before moving to
 * the next step, wrapping the index and optionally reversing the list. OnAlert and OnEnemyKilled
 * are static and shared by every enemy. TryKill unsubscribes handlers and cancels pending Invoke
 * calls before marking the enemy DEAD, after which most entry points return early.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Enemy : MovableObject
{
	/// <summary>
	/// Shared by every Enemy instance; while true, MovementMultiplier multiplies each enemy's own
	/// multiplier by OnAlertSpeedMultiplier.
	/// </summary>
	public static bool OnAlert = false;
    public EnemyType m_EnemyType;
    public EnemyState CurrentState;

	/// <summary>
	/// currentPathStepIndex selects the PatrolSteps entry being walked to;
	/// currentPathStepActionIndex counts how many of that step's m_ActionsOnStepReached have been
	/// applied, and is reset to 0 when the enemy leaves the step.
	/// </summary>
	protected int currentPathStepIndex = 0;
	protected int currentPathStepActionIndex = 0;

    public AudioClip m_BecomeSuspicious;
    public AudioClip m_BecomeAlerted;

    protected AudioSource m_AudioSource;

    public GameObject m_SuspiciousGO;
    public GameObject m_AlertedGO;

    /// <summary>
    /// Raised from TryKill after CurrentState is already DEAD, so listeners see the enemy as not
    /// alive.
    /// </summary>
    public static event EnemyKilled OnEnemyKilled;

    /// <summary>
    /// Because the event is static, subscribers stay attached beyond any single enemy's lifetime
    /// until this sets it to null.
    /// </summary>
    public static void ClearEventListeners()
    {
        OnEnemyKilled = null;
    }

    //Path to follow
    public bool ReversePathOnEnd = true;    //if false, will be cyclic, if true, will reverse path when reaching end
    public List<MovablePathStep> PatrolSteps = new List<MovablePathStep>();  //all steps to go through, until going back to the beginning
    protected int CurrentStep = -1;
    protected int nextPathIndex = 1;

	public static float OnAlertSpeedMultiplier = 0.7f;

    /// <summary>
    /// This value scales Invoke delays and tween durations (for example TimeBetweenPathSteps *
    /// MovementMultiplier), so a smaller value gives faster steps. An alerted enemy has 0.5, and
    /// with OnAlert true it gets 0.5 × 0.7 = 0.35.
    /// </summary>
    public override float MovementMultiplier
    {
        get
        {
			if (Enemy.OnAlert)
				return m_MovementMultiplier * Enemy.OnAlertSpeedMultiplier;
			else
				return m_MovementMultiplier;
        }
    }

    /// <summary>
    /// True in every state except DEAD, including SUSPICIOUS and ALERTED.
    /// </summary>
    protected bool IsAlive
    {
        get
        {
            return (CurrentState != EnemyState.DEAD);
        }
    }

    // Use this for initialization
    void Start()
	{

        // The source is added at runtime, and spatialBlend 1 makes it fully 3D; its move clip
        // plays when the ground hop in PlayMovementAnimation lands.
        m_AudioSource = gameObject.AddComponent<AudioSource>();
        m_AudioSource.playOnAwake = false;
        m_AudioSource.clip = SoundManager.Instance.Basic_Move;
        m_AudioSource.spatialBlend = 1.0f;

		// Keeps the field of detection current whenever the player or a clone moves; both
		// subscriptions are removed in TryKill.
		PlayerClone.OnCloneMovement += UpdateFOV;
		PlayerControl.OnPlayerMovement += UpdateFOV;

        //Find missing body
        if (m_Body == null)
            m_Body = transform.Find("BODY").gameObject;

        //Find missing field of detection
        if (m_FieldOfDetection == null)
            m_FieldOfDetection = GetComponentInChildren<DetectionField>();

        //Get walking ground particle system if there is one
        if (GroundWalkingParticleSystem == null)
        {
            if(transform.Find("BODY/walking ground particles") != null)
                GroundWalkingParticleSystem = transform.Find("BODY/walking ground particles").GetComponent<ParticleSystem>();
        }

        // The null entries are stripped before anything indexes PatrolSteps, because the path
        // lookup below reads PatrolSteps[currentPathStepIndex].
        CurrentStep = -1;
        CleanDefaultPath();

        //Prevent jump that will occur if pause and resume before animation end
        if (TimeBetweenPathSteps < MovementAnimationDuration)
            TimeBetweenPathSteps = MovementAnimationDuration;

		//Snap objects to grid
		transform.position = new Vector3(transform.position.x, MapManager.Instance.GetCaseHeight(CurrentGridCase), transform.position.z);

        //Events setup
        Bomb.OnDetonation += OnBombDetonation;
        GridSound.OnSoundPlay += OnSoundPlayed;

        //Enable automatic path following
        TryFindPathToNextPatrolStep();
			
        //Field of detection
        UpdateFOV(true);

        //Alerte rouge
        if (m_SuspiciousGO != null)
            m_SuspiciousGO.transform.localScale = Vector3.zero;
        // The indicators start at zero scale so that BecomeSuspicious and BecomeAlarmed can tween
        // them up to Vector3.one.
        if (m_AlertedGO != null)
            m_AlertedGO.transform.localScale = Vector3.zero;

        StartIdle();

        // Pausing cancels only the pending MoveToNextPathStep; resuming recomputes a path from
        // wherever the enemy stands.
        EventManager.Instance.Listen(EventType.PAUSE_GAME, onPauseGame);
        EventManager.Instance.Listen(EventType.RESUME_GAME, onResumeGame);

    }

    public void onPauseGame(TrackingEvent t)
    {
        PausePath();
    }

    public void onResumeGame(TrackingEvent t)
    {
        ResumePath();
    }

    /*** FOV ***/
    public void BecomeNormal()
    {
        // Only SUSPICIOUS falls back to NORMAL; ALERTED and DEAD are left as they are, and the
        // move speed returns to a multiplier of 1.
        if (CurrentState != EnemyState.SUSPICIOUS)
        {
            return;
        }

        CurrentState = EnemyState.NORMAL;
        m_MovementMultiplier = 1f;
    }

    public void BecomeSuspicious()
    {
		// A second suspicion while already suspicious raises the global alert, which affects every
		// enemy's speed, without changing this enemy's own state. Already alerted enemies ignore
		// the call.
		if(CurrentState == EnemyState.SUSPICIOUS)
		{
            Debug.LogWarning(name + " already Suspicious, Alert everyone!");
            TriggerAlert();
            return;
		}
		else if (CurrentState == EnemyState.ALERTED)
		{
            Debug.LogWarning(name + " already Alerted.");
            return;
		}

        Debug.LogError(name+ "BECOMING SUSPICIOUS");
        CurrentState = EnemyState.SUSPICIOUS;
        // From any other state the enemy becomes SUSPICIOUS with a 0.75 multiplier, so its step
        // delays are 75% of the normal length.
        m_MovementMultiplier = 0.75f;
        SoundManager.Instance.Play(m_BecomeSuspicious);
        if (m_SuspiciousGO != null)
        {
            LeanTween.scale(m_SuspiciousGO, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce);
        }
    }

    /// <summary>
    /// Sets a 0.5 multiplier, which halves the step delays; BecomeNormal does not undo ALERTED.
    /// </summary>
    public void BecomeAlarmed()
    {
		if(CurrentState == EnemyState.ALERTED)
		{
            Debug.LogWarning(name + " already Alerted.");
            return;
		}
       
        CurrentState = EnemyState.ALERTED;
        m_MovementMultiplier = 0.5f;
        SoundManager.Instance.Play(m_BecomeAlerted);
        if (m_AlertedGO != null)
        {
            LeanTween.scale(m_AlertedGO, Vector3.one, 0.5f);
        }
    }

    /// <summary>
    /// Calls the overload with forceKill false, so armor still protects the enemy.
    /// </summary>
    public virtual bool TryKill()
    {
        return TryKill(false);
    }

    /// <summary>
    /// Returns true only when the enemy actually dies. It fails when the enemy is already dead,
    /// when it is ARMORED and not forced (it then stops and turns to face the player), and always
    /// for CROW, even when forced.
    /// </summary>
    public virtual bool TryKill(bool forceKill)
    {
        if (!IsAlive)
            return false;

        if(m_EnemyType == EnemyType.ARMORED && !forceKill)
        {
            PausePath();

            //Regarder la direction du joueur
            Vector3 relativeDir = GetGeneralDirection(PlayerControl.Instance.CurrentGridCase);
            RotateTowards(relativeDir);

            Debug.LogError("NO.");

            return false;
        }


        if (m_EnemyType == EnemyType.CROW)
        {
            Debug.LogError("Crows can't be killed");
            return false;
        }

        // Running tweens are cancelled first so that movement or idle tweens still in progress
        // cannot override the fall animation started below.
        if (m_SelfGameObject != null)
            LeanTween.cancel(m_SelfGameObject);

        if (m_Body != null)
            LeanTween.cancel(m_Body);

        // Désactivation des écouteurs d'événement
        GridSound.OnSoundPlay -= OnSoundPlayed;
        Bomb.OnDetonation -= OnBombDetonation;
		PlayerClone.OnCloneMovement -= UpdateFOV;
		PlayerControl.OnPlayerMovement -= UpdateFOV;

        // Si l'ennemi était en mouvement lorsqu'il a été tué, on annule ses modifications
        CancelInvoke("MoveToNextPathStep");

        // Annulation de FOV en cas d'appel tardif, à cause de timings trop proches, par exemple
        CancelInvoke("UpdateFOV");

        // Annulation de l'arrivée en cas d'ennemi en mouvement lorsqu'il est tué
        CancelInvoke("ArrivedAtCurrentDestination");

        // Tips the body over: a -90 degree turn about its local X axis while its local Z eases to
        // 0, both over 0.25 s.
        LeanTween.rotateAroundLocal(m_Body, new Vector3(1f, 0f, 0f), -90, 0.25f);
        LeanTween.moveLocalZ(m_Body, 0, 0.25f).setEase(LeanTweenType.easeOutBounce);

        StartIdleDeath();

        m_FieldOfDetection.Disable();

        if (m_SuspiciousGO != null)
        {
            m_SuspiciousGO.SetActive(false);
        }
        if (m_AlertedGO != null)
        {
            m_AlertedGO.SetActive(false);
        }

        // DEAD is set only after the handlers and pending invokes are cleared, and before
        // OnEnemyKilled fires.
        CurrentState = EnemyState.DEAD;

        if (OnEnemyKilled != null)
            OnEnemyKilled(this);

        //Object pooling
        MapManager.Instance.CurrentActiveMovingObjects.Remove(this);


        // Random.Range with ints returns 0 to 99, so an OrbOnKillPercentage of 25 spawns an orb
        // for the values 0–24, which is 25 chances in 100.
        if (Random.Range(0,100) < GameConstants.OrbOnKillPercentage)
        {
            Instantiate(Resources.Load("PICKABLES/Orb Score"), transform.position, Quaternion.identity);
        }

        FXManager.Instance.PlayEnemyKillParticles(transform.position);
        FXManager.Instance.HeavyScreenShake();

        SoundManager.Instance.Play(PlayerControl.Instance.m_KillingEnemySound);


        FXManager.Instance.PlayEnemyKillParticles(transform.position);


        TimeManager.Instance.StartSlowMoEffect(0.25F, 1);


        return true;
    }

    /// <summary>
    /// loudness is cast to int as a case radius: a sound within that distance makes this enemy
    /// suspicious and sends it to the sound's case. Subscribed in Start, removed in TryKill(bool)
    /// or when the enemy is destroyed.
    /// </summary>
    private void OnSoundPlayed(SoundLoudness loudness, int x, int y, int z)
    {
        // The comparison is inclusive: with a loudness of 3, an enemy 3 cases away reacts and one
        // 4 cases away does not.
        int distance = this.DistanceFromGridCase(x, y, z);
        if (distance <= (int)loudness)
        {
            Debug.LogError(string.Format(name +" I HEARD THAT! from {0} with distance {1} and loudness {2}", CurrentGridCase, distance, (int)loudness));
            // The enemy becomes suspicious before the step is inserted, so it stays suspicious
            // while walking to the sound until it reaches a regular step that calls BecomeNormal.
            BecomeSuspicious();

            //Go to sound origin
            InsertTemporaryPatrolStep(x, y, z);
        }
    }

    /// <summary>
    /// Only the sound handler is removed here; the other subscriptions are removed in TryKill.
    /// </summary>
    private void OnDestroy()
    {
        GridSound.OnSoundPlay -= OnSoundPlayed;
    }

    /// <summary>
    /// Uses a forced kill so that armored enemies die too, while crows still refuse. With a
    /// blastRadius of 2, an enemy exactly 2 cases away is killed.
    /// </summary>
    private void OnBombDetonation(int x, int y, int z, int blastRadius)
    {
        int distance = this.DistanceFromGridCase(x, y, z);
        if (distance <= blastRadius)
        {
            this.TryKill(true);
        }
    }

    /* OnAlert = vitesse, pas FOV */
    public static void TriggerAlert()
    {
        // The flag is static, so setting it speeds up every enemy at once.
        OnAlert = true;
    }

    public static void StopAlert()
    {
		OnAlert = false;
    }

    /// <summary>
    /// Only FREE cases are walkable; every other listed type is rejected, and an unlisted type is
    /// logged and rejected.
    /// </summary>
    public override bool IsCaseCompatible(CaseType _caseType)
    {
        bool result = false;
        switch (_caseType)
        {
            case CaseType.OBSTACLE:
                result = false;
                break;
            case CaseType.LOW_OBSTACLE:
                result = false;
                break;
            case CaseType.FREE:
                result = true;
                break;
            case CaseType.HIDING_SPOT:
                result = false;
                break;
            case CaseType.WATER:
                result = false;
                break;
            case CaseType.BREAKABLE:
                result = false;
                break;
            case CaseType.WATER_HIDING_SPOT:
                result = false;
                break;
            default:
                Debug.LogError("No casetype recognized");
                result = false;
                break;
        }

        return result;
    }

    /// <summary>
    /// Only a player actor kills the enemy here, through the unforced TryKill, so armor still
    /// holds; other actors have no effect. This is the teleport version of
    /// ApplyInteractionRelative.
    /// </summary>
    public override void ApplyInteractionTeleportRelative(Interactable interaction, int x, int y, int z, CaseType _destinationCaseType)
    {
		if(!IsAlive)
		{
			return;
		}

        switch (interaction.ActorType)
        {
            case ActorType.PLAYER:
                this.TryKill();
                break;
            default:
                break;
        }
    }

    public override void ApplyInteractionRelative(Interactable interaction, int x, int y, int z, CaseType _destinationCaseType)
    {
        if (!IsAlive)
        {
            return;
        }

        switch (interaction.ActorType)
        {
            case ActorType.PLAYER:
                this.TryKill();
                break;
            default:
                break;
        }
    }



    /*** MOVEMENTS ***/
    public override void TryMoveToCaseRelative(int x, int y, int z)
	{
		// A move starts only when no tween runs on m_SelfGameObject. It then passes three checks
		// in order: the case type is compatible, the climb is strictly less than MaxClimbHeight,
		// and then the occupant decides between an interaction and a plain move. With a
		// MaxClimbHeight of 1, a rise of exactly 1 is cancelled, and any drop passes because the
		// difference is negative.
		if (!IsAlive)
			return;

		if (!LeanTween.isTweening(m_SelfGameObject))
		{
			
			ResultGridCase = this.CurrentGridCase + new Vector3(x, y, z);

			CaseType destinationCaseType = MapManager.Instance.GetCaseType(ResultGridCase);

			if(this.IsCaseCompatible(destinationCaseType))
			{
				float newCaseHeight = MapManager.Instance.GetCaseHeight(ResultGridCase);

                if ((newCaseHeight - transform.position.y) < MaxClimbHeight)
                {
                    // Checking if there is a interactable object on the case we cant to go to
                    Interactable interactWith = MapManager.Instance.GetMovableOnCase(ResultGridCase, true);

                    // If there is one
                    if (interactWith != null)
                    {
                        // Appliyng the interaction relative to the InteractableObject result
                        this.ApplyInteractionRelative(interactWith, x, y, z, destinationCaseType);
                    }
                    // If there isn't, just checking if there is a sliding case in the direction we want to go
                    else
                    {
                        // Applying the movement relative to the direction pressed
                        this.ApplyMovementRelative(x, y, z, destinationCaseType);
                    }
                }
                else
                {
                    // Cancelling the movement
                    this.CancelMovement(x, y, z);
                }
			}
			else
			{
				// Cancelling the movement
				this.CancelMovement(x, y, z);
			}

		}
		// Checking if the movement wasn't different from when the player is still moving
		else if (differentTouch)
		{
			// Passing the movement to a variable to apply it after the end of the current movement
			m_NextMovement = new Vector3(x, y, z);
		}

        // differentTouch is cleared on every call, whichever branch was taken.
        differentTouch = false;
    }
    public override void TryTeleportToCaseRelative(int x, int y, int z)
	{
        // Unlike walking, this skips both the tween check and the climb height check; it only
        // needs a compatible destination case.
        if (!IsAlive)
            return;

        Vector3 relativeMovement = new Vector3(x, y, z);

        // Setting the position of the case the player will reach
        ResultGridCase = this.CurrentGridCase + relativeMovement;

        // Getting the type of the case where the player is about to go
        CaseType destinationCaseType = MapManager.Instance.GetCaseType(ResultGridCase);

        if (this.IsCaseCompatible(destinationCaseType))
        {
            HideFOV();
            FXManager.Instance.PlayTeleportStartParticles(transform.position);
            CancelIdle();

            // Checking if there is a interactable object on the case we cant to go to
            Interactable interactWith = MapManager.Instance.GetMovableOnCase(ResultGridCase, true);

            // The body shrinks to zero over half of TimeBetweenPathSteps, and the interaction or
            // teleport is applied when the shrink completes. interactWith is looked up before the
            // tween starts, so the lambda acts on the occupant found at call time.
            ltBodyid = LeanTween.scale(m_Body, Vector3.zero, TimeBetweenPathSteps/2).setOnComplete((object w) =>
            {
                // If there is one
                if (interactWith != null)
                {
                    // Appliyng the interaction relative to the InteractableObject result
                    this.ApplyInteractionTeleportRelative(interactWith, (int)relativeMovement.x, (int)relativeMovement.y, (int)relativeMovement.z, destinationCaseType);
                }
                // If there isn't, just checking if there is a sliding case in the direction we want to go
                else
                {
                    // Applying the movement relative to the direction pressed
                    this.ApplyTeleportRelative((int)relativeMovement.x, (int)relativeMovement.y, (int)relativeMovement.z, destinationCaseType);
                }
            }).id;
        }
        else
        {
            Debug.Log("CANCELING INCOMPATIBLE CASE : "+destinationCaseType);
            // Cancelling the movement
            this.CancelMovement(x, y, z);
        }

        differentTouch = false;
    }

    /// <summary>
    /// Builds m_MainPath to the current patrol step. If no path is found, the method only logs, and
    /// it schedules no retry.
    /// </summary>
    public virtual void TryFindPathToNextPatrolStep()
	{
		if (!IsAlive)
			return;

        if (PatrolSteps.Count == 0)
            return;

        m_MainPath = FindPathTo(PatrolSteps[currentPathStepIndex].CurrentGridCase);

        if (m_MainPath != null)
        {
            MoveToNextPathStep();
        }
        else
        {
            Debug.LogError(name + "No path found to path step index : " + currentPathStepIndex);
        }
    }
    /// <summary>
    /// On a FREE case the hop rises for 0.4 of the scaled duration, falls for 0.4, then squashes
    /// for 0.1 and recovers for 0.1. With a MovementAnimationDuration of 0.5 and a multiplier of 1,
    /// that is 0.2 + 0.2 + 0.05 + 0.05 = 0.5 s.
    /// </summary>
    public override void PlayMovementAnimation(int x, int y, int z, CaseType destinationCaseType, bool running, bool dashing)
	{
		if(!IsAlive)
		{

			return;
		}

        CancelIdle();

        switch (destinationCaseType)
		{
		case CaseType.FREE:
                if (TubaGO != null)
                    TubaGO.SetActive(false);

            WaterState = MovableState.NORMAL;
            SoundManager.Instance.Play(m_StartMovementFromGround);
			if(m_Body != null)
			{
				LeanTween.scaleY(m_Body, 1.25f, MovementAnimationDuration*MovementMultiplier*0.4f).setEase(LeanTweenType.easeInOutCubic);
			}
			else
				Debug.LogError(name+"No Body attached");
            LeanTween.moveLocalY(m_Body, MovementJumpHeight, MovementAnimationDuration*MovementMultiplier*0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete((part1) => {


				LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration*MovementMultiplier*0.4f).setEase(LeanTweenType.easeInOutCubic);
                SoundManager.Instance.Play(m_EndMovementOnGround);
                LeanTween.moveLocalY(m_Body, 0, MovementAnimationDuration*MovementMultiplier*0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete((part2) => {
                    
                    if (GroundWalkingParticleSystem != null)
                        GroundWalkingParticleSystem.Play();

                    m_AudioSource.Play();

                    StartIdle();

                    LeanTween.scaleY(m_Body, 0.9f, MovementAnimationDuration * MovementMultiplier * 0.1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete((part3) => {
                        LeanTween.scaleY(m_Body, 1f, MovementAnimationDuration * MovementMultiplier * 0.1f).setEase(LeanTweenType.easeInOutCubic);
                    });
                });
            });

			break;

		case CaseType.HIDING_SPOT:
            SoundManager.Instance.Play(m_MovementInBush);
            FXManager.Instance.PlayBushParticles(transform.position);
			break;

		case CaseType.WATER:
		case CaseType.WATER_HIDING_SPOT:
			// Entering water from NORMAL makes a hop of 0.4+0.4 (running) or 0.5+0.5 of the scaled
			// duration, then calls BecomeSubmerged 0.1 s after the scaled duration. An enemy
			// already SUBMERGED schedules Dive after TimeBeforeDiving, and a HIDDEN one is
			// resubmerged at once.
			switch (WaterState)
			{
			case MovableState.NORMAL:

                    if (m_Body != null)
                    {
                        
                        SoundManager.Instance.Play(m_StartMovementFromWater);
                        if(running)
                        {
                            LeanTween.moveLocalY(m_Body, MovementJumpHeight, MovementAnimationDuration*MovementMultiplier*0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete((part2) =>
                            {

                                LeanTween.moveLocalY(m_Body, 0, MovementAnimationDuration*MovementMultiplier*0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete((part3) => {
                                    if (WaterWalkingParticleSystem != null)
                                        WaterWalkingParticleSystem.Play();
                                    SoundManager.Instance.Play(m_EndMovementOnWater);
                                });
                            });
                        }
                        else
                        { 
                            LeanTween.moveLocalY(m_Body, MovementJumpHeight, MovementAnimationDuration*MovementMultiplier*0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete((part2) =>
                            {

                                LeanTween.moveLocalY(m_Body, 0, MovementAnimationDuration*MovementMultiplier*0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete((part3) => {
                                    if (WaterWalkingParticleSystem != null)
                                        WaterWalkingParticleSystem.Play();
                                    SoundManager.Instance.Play(m_EndMovementOnWater);
                                });
                            });
                        }
                    }

                    //Demarrage de la nage dans quelque temps
                    Invoke("BecomeSubmerged", (MovementAnimationDuration*MovementMultiplier)+0.1f);
				
				break;
			case MovableState.SUBMERGED:
                    Invoke("Dive", TimeBeforeDiving);
                    SoundManager.Instance.Play(m_Swimming);
                    break;
			case MovableState.HIDDEN:
				BecomeSubmerged();
                    SoundManager.Instance.Play(m_Swimming);
                    break;
			default:
				break;
			}
			break;
		default:
			break;
		}

        // The case type is recorded after the animation branch was picked from it, and the field
        // of detection is then refreshed for the new case.
        currentCaseType = destinationCaseType;

        UpdateFOV();
    }

    /// <summary>
    /// Each call applies one queued action and re-invokes itself after
    /// ActionDuration*MovementMultiplier. With 2 actions, call 1 applies action 0, call 2 applies
    /// action 1, and call 3 leaves the step. A removed step leaves the index on what was the next
    /// step. With steps A, B, C and reversal on, leaving C sets the index to 0 on the list C, B, A,
    /// so the next target is C again.
    /// </summary>
    public override void ArrivedAtCurrentDestination()
	{
        if (!IsAlive)
			return;

		if(PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached != null && currentPathStepActionIndex < PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached.Count)
		{
			
			ApplyMovementDirection(PatrolSteps[currentPathStepIndex].m_ActionsOnStepReached[currentPathStepActionIndex]);
			currentPathStepActionIndex++;

			Invoke("ArrivedAtCurrentDestination", PatrolSteps[currentPathStepIndex].ActionDuration*MovementMultiplier);
		}
		else
		{
            if (PatrolSteps[currentPathStepIndex].RemoveStepOnArrivel)
            {
                PatrolSteps.RemoveAt(currentPathStepIndex);
            }
            else
            {
				BecomeNormal();
                currentPathStepIndex++;
            }

              
			currentPathStepActionIndex = 0;

			if(currentPathStepIndex >= PatrolSteps.Count)
			{
				currentPathStepIndex = 0;

				if(ReversePathOnEnd)
				{
					ReversePath();
				}

			}

            TryFindPathToNextPatrolStep();
		}
    }

	/// <summary>
	/// Only the pending MoveToNextPathStep is cancelled; an ArrivedAtCurrentDestination that is
	/// already scheduled still runs.
	/// </summary>
	public void PausePath()
	{
		CancelInvoke("MoveToNextPathStep");
	}

	public void ResumePath()
	{
        if (!IsAlive)
            return;

		TryFindPathToNextPatrolStep();
	}

	/// <summary>
	/// Builds a new list in reverse order; currentPathStepIndex is not touched here, and the caller
	/// sets it to 0.
	/// </summary>
	public void ReversePath()
	{
		List<MovablePathStep> newPatrolPath = new List<MovablePathStep>();
		
		for (int i = PatrolSteps.Count-1; i >= 0 ; i--)
		{
			newPatrolPath.Add(PatrolSteps[i]);
		}

		PatrolSteps = newPatrolPath;
	}

    public void InsertTemporaryPatrolStep(Vector3 pos)
    {
        InsertTemporaryPatrolStep((int)pos.x, (int)pos.y, (int)pos.z);
    }

    public virtual void InsertTemporaryPatrolStep(int x, int y, int z)
    {
        // With no patrol steps, a return step is first placed at the enemy's position, and its
        // first action is the current facing. The inserted sound step then lands in front of it,
        // so the enemy turns back to its original direction after investigating. This requires the
        // prefab's action list to have at least one entry.
        if (PatrolSteps.Count == 0)
        {
			GameObject returnStepGO = (GameObject)Instantiate(Resources.Load("Patrol Step"), transform.position, Quaternion.identity);
            MovablePathStep returnStep = returnStepGO.GetComponent<MovablePathStep>();
            if (returnStep != null)
            {

                returnStep.m_ActionsOnStepReached[0] = GetCurrentOrientation();
                CancelInvoke("MoveToNextPathStep");
                PatrolSteps.Insert(currentPathStepIndex, returnStep);
            }
        }
			
        GameObject GO = (GameObject)Instantiate(Resources.Load("Temporary Patrol Step"), GridElement.GetRealWorldPositionFromGridCase(x, y, z), Quaternion.identity);
        MovablePathStep step = GO.GetComponent<MovablePathStep>();
        if (step != null)
        {
            CancelInvoke("MoveToNextPathStep");
            CancelInvoke("ArrivedAtCurrentDestination");
            // Inserting at currentPathStepIndex puts the sound step ahead of the current target,
            // so the previous target comes next once this step is done.
            PatrolSteps.Insert(currentPathStepIndex, step);

            TryFindPathToNextPatrolStep();
        }

    }

    /// <summary>
    /// Each removal of a null entry is followed by a recursive call that scans the list again from
    /// the start.
    /// </summary>
    private void CleanDefaultPath()
    {
        if (PatrolSteps == null || PatrolSteps.Count == 0)
            return;

        for (int i = 0; i < PatrolSteps.Count; i++)
        {
            if (PatrolSteps[i] == null)
            {
                PatrolSteps.RemoveAt(i);
                Debug.LogError(name + " : Found null path step on this enemy.");
                CleanDefaultPath();
            }
        }
    }
}
