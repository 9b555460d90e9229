/*
 * Keeps this UI element over a world object on screen, every frame while FollowGameObject is set
 * or whenever SetPosition is called. The target's position is projected to screen space and then
 * into PanelRect's local space, using OverrideMainCamera when it is set and Camera.main otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFollowGameObject : MonoBehaviour {

    public static UIFollowGameObject Instance;

    public RectTransform PanelRect;
    public Transform TransformToFollow;
    public bool FollowGameObject = false;

    Vector3             screenPos;
    Vector2             localPoint;

    public Camera OverrideMainCamera;
    #region UNITY_CALLBACKS
    void Awake()
    {
        Instance = this;
    }
	
    // Update is called once per frame
    void Update () {
        if( FollowGameObject )
            SetPosition();
    }

    #endregion

    #region PUBLIC_METHODS
    public void SetPosition()
    {
        if( OverrideMainCamera != null )
        {
            screenPos = OverrideMainCamera.WorldToScreenPoint( TransformToFollow.position );
            RectTransformUtility.ScreenPointToLocalPointInRectangle( PanelRect, screenPos, OverrideMainCamera, out localPoint );
        } 
        else 
        {
            screenPos = Camera.main.WorldToScreenPoint( TransformToFollow.position );
            RectTransformUtility.ScreenPointToLocalPointInRectangle( PanelRect, screenPos, Camera.main, out localPoint );
        }
        // The point is local to PanelRect, so it lines up only when this element's parent is
        // PanelRect.
        transform.localPosition = localPoint;
    }

    #endregion
}
