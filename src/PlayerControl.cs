/*
 * The player's movable object. It announces each move through a static event that detection cases
 * listen to, and stores the new grid case in a static field first so listeners can read it.
 * Relative moves fire a gameplay event, add score for newly reached rows, then defer to the base
 * movement. Interactions with an enemy or breakable resolve before moving or teleporting, and a
 * failed kill cancels the move. It also decides which case types are enterable, toggles the enemy
 * costume and ends the game on detection.
 */
using UnityEngine;


public class PlayerControl : MovableObject
{
	public delegate void PlayerMovedEvent();
	public static event PlayerMovedEvent OnPlayerMovement;

	public AudioClip m_KillingEnemySound;


	public TE_PlayerMovesEvent playerMovesEvent;

	
	/// <summary>
	/// The furthest row counted for scoring so far. It starts at 3, so reaching rows up to 3 never
	/// scores.
	/// </summary>
	private int maxZ = 3;

	

	public static Vector3 CachedGridCase;

	/// <summary>
	/// Set in Awake, so the last player to wake is the one every static lookup uses.
	/// </summary>
	public static PlayerControl Instance;

	public SpecialAbility m_SpecialAbility;

	public GameObject m_Detected;

	
	public GameObject m_EnemyCostumeGO;

    public float switchCameraRotation = 50;

    
	private void Awake()
	{
		// The event is static and outlives this object, so handlers left from an earlier instance
		// are dropped here.
		OnPlayerMovement = null;
		CacheCurrentGridCase();
		Instance = this;
		m_SelfGameObject = gameObject;

		m_Body.SetActive(true);
		
		if (TubaGO != null) {
			TubaGO.SetActive(false);
		}
	}
	
	// Use this for initialization
	private void Start () 
	{
		// Snaps the player vertically onto the height of its starting case.
		transform.position = new Vector3 (transform.position.x, MapManager.Instance.GetCaseHeight(CurrentGridCase), transform.position.z);

		SetupAdvancedEvents ();
		
		// Make player use last skin he used
        PanelCharacterSelect.Instance.UseLastCostume();
		
		
		StartIdle();
	}
	
	
	public void CacheCurrentGridCase()
	{
		CachedGridCase = CurrentGridCase;
	}

	protected void SetupAdvancedEvents()
	{
		playerMovesEvent = new TE_PlayerMovesEvent ();
	}

	
	private void Update()
	{
		MobileControls();
		
		if (Input.GetKeyDown(KeyCode.I))
		{
			IdleAnim();
		}
	}

	public override void SendMovementEvent()
	{
		// The cache is updated before the event fires, so handlers reading CachedGridCase see the
		// new case.
		CacheCurrentGridCase();
		if (OnPlayerMovement != null) {
			OnPlayerMovement.Invoke ();
		}
	}

	public void SpoofMovementEvent(Vector3 spoofGridCase)
	{
		// Fires the event without updating CachedGridCase, so listeners that read the cache see
		// the last real move.
		if (OnPlayerMovement != null) {
			OnPlayerMovement.Invoke ();
		}
	}
	
	/// <summary>
	/// Score is only added when the target row passes the furthest row reached, so stepping back
	/// and forward again scores nothing; a move adds the rows it gains past that row, never more
	/// than its own step (the zero move that settles a teleported player adds none).
	/// </summary>
	public void CheckAddScore(int z)
	{
		// Example: with maxZ 3 and cached z 3, a step of 1 reaches row 4 and adds 1. Stepping back
		// to 3 and forward to 4 again adds nothing, since 4 is not above 4.
		if ((int)CachedGridCase.z + z > maxZ)
		{
			GameManager.Instance.AddScore(Mathf.Min(z, (int)CachedGridCase.z + z - maxZ));
			maxZ =  (int)CachedGridCase.z + z;
		}
	}
	
	public override void ApplyMovementRelative(int x, int y, int z, CaseType destinationCaseType)
	{
		// The move event is fired and the score checked before the base class applies the
		// movement.
		playerMovesEvent.Init (new Vector3 (x, y, z), destinationCaseType);
		EventManager.Instance.FireEvent (playerMovesEvent);

        CheckAddScore(z);
		base.ApplyMovementRelative(x, y, z, destinationCaseType);
	}


	public override void ApplyInteractionRelative(Interactable interactWith, int x, int y, int z, CaseType destinationCaseType)
	{
		if (interactWith == null)
		{
			 ApplyMovementRelative(x, y, z, destinationCaseType);
			return;
		}
		
		switch (interactWith.ActorType)
		{
		case ActorType.PLAYER:
			Debug.LogError("BUMPING ANOTHER PLAYER TODO");
			break;
		case ActorType.ENEMY:
			
			Enemy killEnemy = interactWith.GetComponent<Enemy>();
			bool success = killEnemy.TryKill();

            if (success)
			{
			    // The case type is captured before moving and passed to the kill event as the
			    // previous case type.
			    CaseType previousCaseType = currentCaseType;

				ApplyMovementRelative(x, y, z, destinationCaseType);


				EventManager.Instance.FireEvent(
					new TE_EnemyKilledEvent (
						killEnemy.m_EnemyType, 
						killEnemy.currentCaseType, 
						previousCaseType, 
						IsHidden (), 
						dashing)
				);
                
			}
			else {
				// When the kill fails, the player does not move.
				CancelMovement(x, y, z);
			}
			break;

		

		case ActorType.BREAKABLE:
			interactWith.GetComponent<Breakable>().Break();
		    ApplyMovementRelative(x, y, z, destinationCaseType);
			FXManager.Instance.PlayEnemyKillParticles(interactWith.transform.position);
			TimeManager.Instance.StartSlowMoEffect(0.25f, 1f);
			break;

			default:
				break;
		}
	}


    /// <summary>
    /// Same branching as ApplyInteractionRelative, but it moves by teleport. A kill here plays a
    /// screen shake, a sound and particles instead of firing a kill event.
    /// </summary>
    public override void ApplyInteractionTeleportRelative(Interactable interactWith, int x, int y, int z, CaseType destinationCaseType)
    {
        if (interactWith == null)
        {
            ApplyTeleportRelative(x, y, z, destinationCaseType);
            return;
        }

        switch (interactWith.ActorType)
        {
            case ActorType.PLAYER:
                Debug.LogError("BUMPING ANOTHER PLAYER TODO");
                break;
            case ActorType.ENEMY:

                Enemy killEnemy = interactWith.GetComponent<Enemy>();
                bool success = killEnemy.TryKill();

                if (success)
                {
                    ApplyTeleportRelative(x, y, z, destinationCaseType);
                    FXManager.Instance.HeavyScreenShake();
                    SoundManager.Instance.Play(m_KillingEnemySound);
                    FXManager.Instance.PlayEnemyKillParticles(interactWith.transform.position);
                    FXManager.Instance.PlayFalParticlesAt(interactWith.transform.position);
                    TimeManager.Instance.StartSlowMoEffect(0.25f, 1f);
                }
                else
                {
                    CancelMovement(x, y, z);
                }
                break;



            case ActorType.BREAKABLE:
                interactWith.GetComponent<Breakable>().Break();
                ApplyTeleportRelative(x, y, z, destinationCaseType);
                FXManager.Instance.PlayEnemyKillParticles(interactWith.transform.position);
                TimeManager.Instance.StartSlowMoEffect(0.25f, 1f);
                break;

            default:
                break;
        }
    }
	
	
	
	public void SetHidingState(bool hidden)
	{
		if (hidden)
			Debug.Log ("PLAYER IS HIDDEN");
		else 
			Debug.Log ("Player is now visible");
	}

	public bool IsHidden()
	{
		// Hidden by any of the three states counts as hidden.
		return (BushState == MovableState.HIDDEN || WaterState == MovableState.HIDDEN || CamouflageState == MovableState.HIDDEN);
	}
	
	public virtual void Detected()
	{
		// Clears any queued movement before the game over is triggered.
		m_NextMovement = new Vector3 (0f, 0f, 0f);
		
		FXManager.Instance.MakeCageFall();
		
		GameManager.Instance.GameOver();
		EventManager.Instance.FireEvent (EventType.DETECTED);
	}


	/// <summary>
	/// BREAKABLE and WATER_HIDING_SPOT return at once as enterable. An unrecognised type is logged
	/// and rejected.
	/// </summary>
	public override bool IsCaseCompatible(CaseType _caseType)
	{
		bool isCompatible = false;
		switch (_caseType)
		{
		case CaseType.OBSTACLE:
			isCompatible = false;
			break;
		case CaseType.LOW_OBSTACLE:
			isCompatible = false;
			break;
		case CaseType.FREE:
			isCompatible = true;
			break;
		case CaseType.HIDING_SPOT:
			isCompatible = true;
			break;
		case CaseType.WATER:
			isCompatible = true;
			break;
		case CaseType.BREAKABLE:
			return true;
		case CaseType.WATER_HIDING_SPOT:
			return true;
		default:
			Debug.LogError("No casetype recognized");
			isCompatible = false;
			break;
		}

		return isCompatible;
	}
	
	
	
	public void TriggerSpecialAbility()
	{
		m_SpecialAbility.TriggerAbility();
	}
	
	public void CancelSpecialAbility()
	{
		m_SpecialAbility.CancelAbility();
	}


	public void ShowBody()
	{
		m_Body.SetActive(true);
	}

	public void HideBody()
	{
		m_Body.SetActive(false);

	}
	
	public void StartEnemyCostume()
	{
		// The camouflage state is what detection cases test to spare the player. Running and
		// dashing stay disabled until StopEnemyCostume.
		Instance.CamouflageState = MovableState.HIDDEN;
		FXManager.Instance.PlayCamoParticles(transform.position);
		Instance.PreventRunning();
		Instance.PreventDashing();
		m_Costume.gameObject.SetActive(false);
		m_EnemyCostumeGO.SetActive(true);
	}
	
	public void StopEnemyCostume()
	{
		Instance.CamouflageState = MovableState.NORMAL;
		Instance.AllowRunning();
		Instance.AllowDashing();
		m_Costume.gameObject.SetActive(true);
		m_EnemyCostumeGO.SetActive(false);
	}

	
	public void SetupAlternativeBody(GameObject altBodyGO)
	{
		// Reparents the given body under m_Body, so it follows m_Body's transform and active
		// state.
		altBodyGO.transform.parent = m_Body.transform;
	}

	public void RemoveAlternativeBody(GameObject altBodyGO, Transform abilityRoot)
	{
		altBodyGO.transform.parent = abilityRoot;
	}

	public void SetMovementMultiplier(float value)
	{
		m_MovementMultiplier = value;
	}

	
}
