/*
 * Sets this object's layer from what lies just beneath it. Each enabled frame it casts
 * NumberOfVerticalRays rays downward against PlatformMask, from points at the collider's center
 * height spread from Offset beyond the left edge to Offset beyond the right edge. Any hit sets
 * layer 0; no hit sets layer 19.
 */
using UnityEngine;

public class ControllerMovingPlatforms : MonoBehaviour {
	
	
	private RaycastHit2D rayLeft;
	private RaycastHit2D rayRight;
	
	private float rayLength;
	private Rect _rayBoundsRectangle;
    protected BoxCollider2D _boxCollider; 
    	public LayerMask PlatformMask;
    	
	protected LayerMask _platformMaskSave;    
	public int NumberOfVerticalRays = 12;

	private float RayOffset = 0.1f;
    public float Offset = 0.5f;
	protected virtual void Awake()
	  {                                
	  
        _boxCollider = GetComponent<BoxCollider2D>();     
	      SetRaysParameters();               
	  }
	
	void Start () 
	{
        // Fixed after Start. Example: height 1 gives 0.5 + 0.1 + 0.1 = 0.7, reaching 0.2 below the
        // bottom edge.
        rayLength =  _rayBoundsRectangle.height/ 2 + RayOffset + 0.1f;
	}
	
	void Update()
	{
		CheckPlayer();
        // Refreshed after the check, so each check uses the previous frame's bounds, or Awake's
        // bounds on the first frame.
        SetRaysParameters();
	}

	void CheckPlayer(){



		Vector2 rayOriginRight = new Vector2(_rayBoundsRectangle.xMin - Offset, _rayBoundsRectangle.center.y);
		Vector2 rayOriginLeft = new Vector2(_rayBoundsRectangle.xMax + Offset, _rayBoundsRectangle.center.y);
		RaycastHit2D[] _hitsStorage = new RaycastHit2D[NumberOfVerticalRays];
		
		bool checkPlayer = false;
		for (int i = 0; i < NumberOfVerticalRays; i++) {
			// Spacing by i/(N-1) needs at least 2 rays.
			Vector2 rayOrigin = Vector2.Lerp (rayOriginRight, rayOriginLeft, (float)i / (float)(NumberOfVerticalRays - 1));
			_hitsStorage [i] = CorgiRayCast (rayOrigin, Vector2.down, rayLength, PlatformMask, true, Color.blue);	
			if(_hitsStorage [i]){
				checkPlayer = true;
			}		
			
		}

		if (checkPlayer) {
			CollisionsOff();	
		} else {
			CollisionsOn();		
		}
			
	}

    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}
	

	
	public virtual void SetRaysParameters()                         
	{                                                                                                        
		_rayBoundsRectangle = new Rect(_boxCollider.bounds.min.x, _boxCollider.bounds.min.y, _boxCollider.bounds.size.x, _boxCollider.bounds.size.y);
		
		Debug.DrawLine(new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin), new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax));
		Debug.DrawLine(new Vector2(_rayBoundsRectangle.xMin, _rayBoundsRectangle.center.y), new Vector2(_rayBoundsRectangle.xMax, _rayBoundsRectangle.center.y));
	
	
	}
	
	public virtual void CollisionsOn()
	{
		gameObject.layer = 19;
	}
	
	public virtual void CollisionsOff()
	{
		gameObject.layer = 0;
	}

	/// <summary>
	/// Unity sends these for this object's renderer, so the check stops while the object is off
	/// screen.
	/// </summary>
	public void OnBecameVisible() {
		enabled = true;
	}

	public void OnBecameInvisible() {
		enabled = false;
	}
	
}
