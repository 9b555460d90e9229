/*
 * Lets the player pick a grid case by dragging a selector over the map and then tapping to
 * confirm. SpawnOnGrid must run first. It activates the object, places it on the given case, sets
 * the drag limit and stores the callback; until then Update does nothing, because isActive is
 * false. While the button is held, MobileControls projects the drag onto two tilted screen axes,
 * turns pixels into cases, clamps them, moves the selector and calls SnapToGrid. A short press and
 * release calls ValidateSelection, which hides the selector and passes the integer coordinates of
 * the current case to the callback.
 */
using UnityEngine;

public class MovableCaseSelector : Snappable {

	protected System.Action<int,int,int> callbackOnValidate;

	private GameObject m_SelfGameObject;

	public Vector2 MaxDistanceFromStartingPoint = new Vector2(2,2);

	public float MobileDistanceForOneCase = 50f;

	private bool isActive = false;

	protected Vector2 touchBeginPosition;
	protected Vector2 touchEndPosition;

	protected Vector2 movement;
	protected float dX,dY;
	protected float absdX,absdY;

	protected float touchBeginTime;

	protected int repeat = -1;

	protected Vector2 offset;

	public Vector3 initialPosition;

	/// <summary>
	/// These normalized screen directions stand for the grid axes: movement along mapIncline
	/// becomes z offset, and movement along mapIncline2 becomes negative x offset.
	/// </summary>
	protected Vector2 mapIncline = new Vector2(.5f , 0.8f).normalized;
	protected Vector2 mapIncline2 = new Vector2(-1f , 0.2f).normalized;


	public float timeForTap = .25f;

	public void SpawnOnGrid(Vector3 t, Vector2 maxDistanceFromSpawn, System.Action<int,int,int> OnValidate)
	{
		// The int casts truncate toward zero, so 2.9 becomes case 2 and -0.5 becomes 0.
		SpawnOnGrid((int)t.x,(int)t.y,(int)t.z, maxDistanceFromSpawn,OnValidate);
	}

	public void SpawnOnGrid(int x, int y, int z, Vector2 maxDistanceFromSpawn, System.Action<int,int,int> OnValidate)
	{

		m_SelfGameObject.SetActive(true);
		transform.position = GridElement.GetRealWorldPositionFromGridCase(x,y,z);
		MaxDistanceFromStartingPoint = maxDistanceFromSpawn;
		isActive = true;
		callbackOnValidate = OnValidate;
	}

	public void HideSelector()
	{
		m_SelfGameObject.SetActive(false);
		isActive = false;
	}

	public void ValidateSelection()
	{
		HideSelector();

		if(callbackOnValidate != null)
		{
			Vector3 caseSelected = CurrentGridCase;
			callbackOnValidate((int)caseSelected.x,(int)caseSelected.y,(int)caseSelected.z);
		}
	}

	void Awake()
	{

		m_SelfGameObject = gameObject;

		m_SelfGameObject.SetActive(false); 
		HideSelector();

	}

	void Update()
	{
		if(isActive)
			MobileControls();
	}

	public void MobileControls()
	{

		if(Input.GetMouseButton(0))
		{

			if(Input.GetMouseButtonDown(0))
			{
				touchBeginPosition = Input.mousePosition;

				repeat = -1;
				// The drag is measured from where the selector stood when the button was pressed,
				// so each new press continues from the last position.
				initialPosition = transform.position;

				touchBeginTime = Time.realtimeSinceStartup;
			}
			else
			{
				touchEndPosition = Input.mousePosition;
				movement = touchEndPosition-touchBeginPosition;

				// Projection sur les deux axes  normalisés
				dX = Vector2.Dot(movement,mapIncline2);
				dY = Vector2.Dot(movement,mapIncline);

				absdX = Mathf.Abs(dX);
				absdY = Mathf.Abs(dY);

				// On calcule ou on doit se déplacer par rapport à la distance entre la case depart et la position du joueur
				// mapIncline2 points to screen-left, so a positive dX is a move toward -x.
				offset = new Vector2( Mathf.Clamp(  -dX / MobileDistanceForOneCase ,-MaxDistanceFromStartingPoint.x,MaxDistanceFromStartingPoint.x ), Mathf.Clamp(  dY /MobileDistanceForOneCase,-MaxDistanceFromStartingPoint.y,MaxDistanceFromStartingPoint.y ));
				// With the default 50 pixels per case, a projected dY of 120 gives 2.4 cases,
				// which is clamped to the default limit of 2. That value is multiplied by the case
				// depth before SnapToGrid runs.
				transform.position = initialPosition+new Vector3(offset.x * GridElement.CaseScale.x,  0 ,  offset.y * GridElement.CaseScale.z);

				SnapToGrid();
			}

		}
		else if(Input.GetMouseButtonUp(0) && (Time.realtimeSinceStartup<touchBeginTime+timeForTap))
		{
			// Only a release within timeForTap seconds of the press confirms, so a longer drag
			// moves the selector without choosing a case.
			ValidateSelection();
		}



	}

	/// <summary>
	/// Only FLOOR counts as compatible; every other case type returns false.
	/// </summary>
	private bool IsCaseCompatible(CaseType t)
	{
		if(t == CaseType.FLOOR)
			return true;
		
		return false;
	}

}
