/*
 * Spawns a player clone one case ahead and gives it control and the camera for Duration seconds.
 * TriggerPowerUp keeps the real PlayerControl in the static original and disables it. It then
 * instantiates the clone, makes the clone relay its movement events to the real player, starts a
 * scaled Chronometer that calls DestroyClone when it ends, and points the UI and camera at the
 * clone. DestroyClone undoes this: it leaves a log where the clone stood, restores original as
 * PlayerControl.Instance, and either teleports the player onto the log or leaves the player in
 * place. IsReadyNow requires original to be null, so a second clone can't start while one is out.
 */
using UnityEngine;

public class PU_Clone : PowerUp {

    public override PowerUpType Type
    {
        get
        {
            return PowerUpType.PU_CLONE;
        }
    }

    public override bool IsReadyNow
    {
        get  
        { 
            // Ready only when no clone is out and the case one step +z and one level +y from the
            // player's cached case passes the player's case-type and height checks.
            if(original == null 
            && PlayerControl.Instance.IsCaseCompatible(MapManager.Instance.GetCaseType(PlayerControl.CachedGridCase + new Vector3(0,1,1)))
            && PlayerControl.Instance.IsHeightCompatible(MapManager.Instance.GetCaseHeight(PlayerControl.CachedGridCase + new Vector3(0,1,1))))
            {
                return true;
            }

            return false;
        }
    }

    private static Vector3 camInitialPosition;

    private static PlayerControl original;

    private static Transform originalUIFollow;
    private static Chronometer chrono;


    public override void TriggerPowerUp()
    {
        if(!IsReadyNow)
        {
            Debug.LogError("Not hereh");

            return;
        }
        FXManager.Instance.PlayFeedbackText("Stunt Double!",SoundManager.Instance.CloneStart);
        original = PlayerControl.Instance;
        original.enabled = false;

        PlayerControl originalPlayer = PlayerControl.Instance;
        Vector3 clonePosition = GridElement.GetRealWorldPositionFromGridCase(PlayerControl.CachedGridCase + new Vector3(0,0,1));
        GameObject go = (GameObject) Instantiate(Resources.Load("PLAYER CLONE"),clonePosition,Quaternion.identity);
        go.GetComponent<PlayerClone>().SpoofPlayerControlEvents = originalPlayer;

        // The chronometer is added to this power-up's own GameObject. Its end callback is the
        // parameterless DestroyClone, which moves the player to the clone's spot.
        chrono = gameObject.AddComponent<Chronometer>();
        chrono.Init(Duration,ChronometerMode.SCALED,DestroyClone);
		chrono.StartChrono();

        // The current UI target and camera position are stored before both are switched to the
        // clone.
        originalUIFollow = UIFollowGameObject.Instance.TransformToFollow;
        camInitialPosition = FollowGameObject.Instance.transform.position;
        UIFollowGameObject.Instance.SetPosition();
        UIFollowGameObject.Instance.TransformToFollow = go.transform;
        FollowGameObject.Instance.SetTargetInstantly(go.transform.position);
        FollowGameObject.Instance.StartFollowingMovable(go.GetComponent<MovableObject>());

        InvokeRepeating("UpdateTimerDisplay",0f,.1f);
    }

    public void UpdateTimerDisplay()
    {
        if(chrono.running)
        {
            // Adding 0.5 before the int cast rounds to the nearest second: 3.6 shows 4 and 3.4
            // shows 3.
            PowerUpTimer.Instance.DisplayTime((int)(chrono.remainingTime + 0.5f));

        }
        else
        {
            PowerUpTimer.Instance.DisplayTime(0);
            CancelInvoke("UpdateTimerDisplay");
        }
    }

    /// <summary>
    /// Used as the chronometer's end callback, so when time runs out the player teleports to where
    /// the clone was.
    /// </summary>
    public static void DestroyClone()
    {
        DestroyClone(true);
    }

    /// <summary>
    /// PlayerClone.Detected passes false, so the clone ends and the player stays where it was.
    /// </summary>
    public static void DestroyClone(bool MovePlayerToClone)
    {
        chrono.StopChrono();
        Debug.LogError("MOVE PLAYER TO CLONE ? " + MovePlayerToClone);

        chrono.StopChrono();

        PowerUpTimer.Instance.DisplayTime(0);
        
        // PlayerControl.Instance is still the clone here, because PlayerClone's Awake set it; the
        // clone is hidden and disabled, and a log appears in its place.
        PlayerControl.Instance.gameObject.SetActive(false);
        PlayerControl.Instance.enabled = false;

        GameObject logGO = (GameObject)Instantiate(Resources.Load("Ninja Log"),PlayerControl.Instance.transform.position,Quaternion.identity);

        // The real player is restored before the branches below, which all act on
        // PlayerControl.Instance as the real player.
        PlayerControl.Instance = original;
        PlayerControl.Instance.CacheCurrentGridCase();

        UIFollowGameObject.Instance.TransformToFollow = original.transform;
        UIFollowGameObject.Instance.SetPosition();
        PowerUpTimer.Instance.DisplayTime(0);

        if(MovePlayerToClone)
        {
            FXManager.Instance.PlayTeleportStartParticles(PlayerControl.Instance.transform.position);
            SoundManager.Instance.Play(SoundManager.Instance.TeleportSound);
            
            // The player is placed on the log, its cached case is refreshed and a zero-length move
            // is tried; endTP then gives back control and camera follow.
            PlayerControl.Instance.transform.position = logGO.transform.position;
            PlayerControl.Instance.CacheCurrentGridCase();
            PlayerControl.Instance.TryMoveToCaseRelative(Vector3.zero);

            endTP();

        }
        else
        {
            // Clearing original lets IsReadyNow allow another clone.
            original = null;
            FollowGameObject.Instance.SetTargetInstantly(PlayerControl.Instance.transform.position);
            PlayerControl.Instance.enabled = true;
            FXManager.Instance.PlayTeleportEndParticles(PlayerControl.Instance.transform.position);
            FollowGameObject.Instance.StartFollowingMovable(PlayerControl.Instance);
            PlayerControl.Instance.TryMoveToCaseRelative(Vector3.zero);
        }
    }

    public static void endTP()
    {
        original = null;
        PlayerControl.Instance.enabled = true;
        FXManager.Instance.PlayTeleportEndParticles(PlayerControl.Instance.transform.position);
        FollowGameObject.Instance.StartFollowingMovable(PlayerControl.Instance);
    }

}
