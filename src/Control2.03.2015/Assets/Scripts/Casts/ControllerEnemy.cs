/*
 * Moves a box-collider body by raycasting rather than by rigidbody physics. Each FixedUpdate adds
 * gravity to _speed and turns it into a per-step displacement, _newPosition. Side, below and above
 * ray passes then shrink that displacement against PlatformMask hits and record contacts in State,
 * and the transform is translated by what is left. Speed is then derived again from the
 * displacement actually taken and clamped to MaxVelocity. The force methods write both _speed and
 * _externalForce; the ray passes read _externalForce, and it is cleared at the end of every step.
 * _rayBoundsRectangle, refreshed by SetRaysParameters, is the geometry every pass casts from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerEnemy : MonoBehaviour
{
    //region check hit 
    protected const float _obstacleHeightTolerance = 0.1f; 
    /// <summary>
    /// Starting value for the closest-hit searches, so that any real ray distance is smaller.
    /// </summary>
    protected const float _largeValue = 500000f;
    /// <summary>
    /// Extra downward acceleration added on top of Gravity while the body stands on a moving
    /// platform; CastRaysBelow sets it to 0 when nothing is below.
    /// </summary>
    protected const float _movingPlatformsGravity = -150f;

    /// <summary>
    /// Units per second squared added to _speed.y each step.
    /// </summary>
    public float Gravity = -15f; 

    /// <summary>
    /// A side hit whose normal is more than this many degrees from up counts as a wall; a shallower
    /// hit only records its slope angle.
    /// </summary>
    public float MaximumSlopeAngle = 45f; 
    public float SpeedAccelerationOnGround = 10f; 
    public float SpeedAccelerationInAir = 5f;  
    /// <summary>
    /// Velocity in units per second; each step rebuilds it from the clipped displacement.
    /// </summary>
    public Vector2 _speed;
    /// <summary>
    /// Forces added during the current step only; FixedUpdate zeroes it at the end.
    /// </summary>
    private Vector2 _externalForce;
    /// <summary>
    /// Displacement for the current step; each ray pass clips it before the translate.
    /// </summary>
    private Vector2 _newPosition;
    protected float _smallValue = 0.0001f; 
    protected BoxCollider2D _boxCollider; 
    private Transform _transform;
    /// <summary>
    /// Multiplier on _speed.y applied every step while nonzero, so it compounds: 0.5 halves the
    /// vertical speed each step. Zero turns it off.
    /// </summary>
    private float _fallSlowFactor;
    private float _movingPlatformsCurrentGravity;

    [Header("Raycasting")] 
    [Space(10)] 
    public int NumberOfHorizontalRays = 8;
    public int NumberOfVerticalRays = 8;
    /// <summary>
    /// Skin distance added to ray lengths beyond the collider edges.
    /// </summary>
    public float RayOffset = 0.05f;  

    [Header("Collision Masks")] 
    [Space(10)] 
    public LayerMask PlatformMask = 0;
    public LayerMask MovingPlatformMask = 0;
    public LayerMask EdgeColliderPlatformMask = 0;




    /// <summary>
    /// World-space copy of the collider bounds; it is stale after a move until SetRaysParameters
    /// runs again.
    /// </summary>
    protected Rect _rayBoundsRectangle;
    /// <summary>
    /// Speed given to a non-kinematic Rigidbody2D found among the wall contacts.
    /// </summary>
    public float Physics2DPushForce = 2.0f; 
    
    /// <summary>
    /// When true, FixedUpdate also runs CastRaysToTheSidesLeft.
    /// </summary>
    public bool IsNotEnemy ;

    /// <summary>
    /// Absolute cap for each velocity axis, applied after the move.
    /// </summary>
    public Vector2 MaxVelocity = new Vector2(200, 200);
    /// <summary>
    /// Wall hits from the side pass; cleared at the start of each step and read by
    /// OnCorgiColliderHit.
    /// </summary>
    protected List<RaycastHit2D> _contactList;

    public ControllerState State {get; protected set;}

    public GameObject StandingOn {get; protected set;}
        

    public Vector2 Speed 
    {
        get {
            return _speed;
        }
    }
    public GameObject HitAbove {get; protected set;}
    /// <summary>
    /// Collider offset scaled by local scale, relative to transform.position; rotation and parent
    /// scale are not applied.
    /// </summary>
    public Vector3 ColliderCenter
    {
        get {
            Vector3 center = Vector3.Scale(transform.localScale, _boxCollider.offset);
            return center;
        }
    }

    public Vector3 ColliderPosition
    {
        get {
            Vector3 position = transform.position + ColliderCenter;
            return position;
        }
    }

    public Vector3 ColliderSize
    {
        get {
            Vector3 size = Vector3.Scale(transform.localScale, _boxCollider.size);
            return size;
        }
    }
    /// <summary>
    /// Middle of the collider's bottom edge. Example: position (0,0), offset (0,0.5), size (1,2),
    /// scale 1 gives a center y of 0.5 and a bottom y of -0.5.
    /// </summary>
    public Vector3 BottomPosition {
        get {
            Vector3 pos = new Vector3(ColliderPosition.x, ColliderPosition.y - ColliderSize.y / 2, ColliderPosition.z) ;
            return pos;
        }
    }

    /// <summary>
    /// PlatformMask as set before Awake merges the other masks in; CollisionsOn restores from it.
    /// </summary>
    protected LayerMask _platformMaskSave;    
    /// <summary>
    /// +1 or -1. The side passes set it from the sign of speed or external force and keep the old
    /// value when both are zero.
    /// </summary>
    public float movementDirection = 1;
    /// <summary>
    /// The mask is saved before the merge so that CollisionsOn can rebuild it. _boxCollider must be
    /// fetched before SetRaysParameters reads its bounds.
    /// </summary>
    protected virtual void Awake()
    {
        _transform = transform;          
        _contactList = new List<RaycastHit2D>();        
        _boxCollider = GetComponent<BoxCollider2D>();          
        State = new ControllerState();       
        
        _platformMaskSave = PlatformMask;
        PlatformMask |= EdgeColliderPlatformMask;
        PlatformMask |= MovingPlatformMask;        
        State.Reset();
        SetRaysParameters();               
    }

    void Start()
    {
    }

    void Update()
    {
    }

	#region move 
	/// <summary>
	/// Feeds both velocity and the per-step external force, so this step's direction, jump and push
	/// logic see the force; only the _speed part outlives the step.
	/// </summary>
	public virtual void AddForce(Vector2 force)
	{
	    _speed += force;
	    _externalForce += force;
	}
public virtual void AddHorizontalForce(float x)
{
    _speed.x += x;
    _externalForce.x += x;
}

public virtual void AddVerticalForce(float y)
{
    _speed.y += y;
    _externalForce.y += y;
}

/// <summary>
/// Replaces, rather than adds to, both velocity and this step's external force.
/// </summary>
public virtual void SetForce(Vector2 force)
{
    _speed = force;
    _externalForce = force;
}

public virtual void SetHorizontalForce(float x)
{
    _speed.x = x;
    _externalForce.x = x;
}

public virtual void SetVerticalForce(float y)
{		
    _speed.y = y;
    _externalForce.y = y;
}     
    
    protected virtual void FixedUpdate()
    {          
        _contactList.Clear();
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. On a moving platform, the
        // extra -150 holds the body down onto it.
        _speed.y += (Gravity + _movingPlatformsCurrentGravity) * Time.deltaTime;
        if (_fallSlowFactor != 0f)
            _speed.y *= _fallSlowFactor;
        // Example: speed (2,-3) with a step of 0.02 gives (0.04,-0.06).
        _newPosition = Speed * Time.deltaTime;
        
        // Last step's contacts are copied before Reset so that landing and ceiling contact can be
        // detected as transitions.
        State.WasGroundedLastFrame = State.IsCollidingBelow;
        State.WasTouchingTheCeilingLastFrame = State.IsCollidingAbove;
        State.Reset();
        SetRaysParameters();
        
        // The side passes run first so that the horizontal clip is known when the below and above
        // passes shift their ray origins by _newPosition.x. The above pass reads IsGrounded, which
        // is set by the below pass.
        if (IsNotEnemy)        
            CastRaysToTheSidesLeft();         
                
        CastRaysToTheSidesRight();
        CastRaysBelow();
        CastRaysAbove();
        
        _transform.Translate(_newPosition, Space.Self);
        SetRaysParameters();

        // A blocked axis comes out as zero speed. Example: x clipped to 0.01 with a step of 0.02
        // gives 0.5. The guard skips the division while time is stopped.
        if (Time.deltaTime > 0)
            _speed = _newPosition / Time.deltaTime;
        _speed.x = Mathf.Clamp(_speed.x, -MaxVelocity.x, MaxVelocity.x);
        _speed.y = Mathf.Clamp(_speed.y, -MaxVelocity.y, MaxVelocity.y);
        // JustGotGrounded is set only on the step where ground contact begins.
        if (!State.WasGroundedLastFrame && State.IsCollidingBelow)
            State.JustGotGrounded = true;

        if (State.IsCollidingLeft || State.IsCollidingRight || State.IsCollidingBelow || State.IsCollidingRight)
            OnCorgiColliderHit();
        // External forces last exactly one step.
        _externalForce.x = 0;
        _externalForce.y = 0;
    }
         
public virtual void ResetMovingPlatformsGravity()
{
    _movingPlatformsCurrentGravity = 0;		
}

//Cast rays to the sides, checks for a wall
public float hitAngleUp = 0f;
private float hitAngleDown = 0f;
/// <summary>
/// Casts along movementDirection, so it checks whichever side the body is heading toward. Rays run
/// from the vertical center line of the bounds and reach past the edge by the step's travel plus
/// twice RayOffset. The lowest hit steeper than MaximumSlopeAngle is a wall: it flags that side,
/// clips the horizontal move, zeroes horizontal speed and records the contact.
/// </summary>
protected virtual void CastRaysToTheSidesRight()
{
    // Negative values are tested first, so a negative speed wins over a positive external force.
    if (_speed.x < 0 || _externalForce.x < 0)
        movementDirection = -1;
    else if (_speed.x > 0 || _externalForce.x > 0)
        movementDirection = 1;
    
    // Example: speed.x 5, step 0.02, width 1, RayOffset 0.05 gives 0.1 + 0.5 + 0.1 = 0.7.
    float rayLength =  Mathf.Abs(_speed.x * Time.deltaTime) + _rayBoundsRectangle.width/2 + RayOffset * 2;
    
    Vector2 rayOriginRight = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin + _obstacleHeightTolerance);
    Vector2 rayOriginLeft = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax - _obstacleHeightTolerance);
    
    RaycastHit2D[] _hitsStorage = new RaycastHit2D[NumberOfHorizontalRays];

    for (int i = 0; i < NumberOfHorizontalRays; i++)
    {
        
        // With 8 rays the origins sit at fractions 0, 1/7 … 1, from near the bottom to near the
        // top.
        Vector2 rayOrigin = Vector2.Lerp(rayOriginRight, rayOriginLeft, (float)i / (float)(NumberOfHorizontalRays - 1));            
        
        // Only the bottom ray, and only after a grounded step, also hits edge-collider layers.
        if (State.WasGroundedLastFrame && (i == 0))
        {        
            _hitsStorage[i] = CorgiRayCast(rayOrigin, movementDirection * Vector2.right, rayLength, PlatformMask, true, Color.red);
        } 
        else
        {
            _hitsStorage[i] = CorgiRayCast(rayOrigin, movementDirection * Vector2.right, rayLength, PlatformMask & ~(EdgeColliderPlatformMask), true, Color.red);
        }
        
        // Distance 0, as for a ray starting inside a collider or a miss, is not treated as a hit.
        if (_hitsStorage[i].distance > 0)
        {

            //Angle between collision point and the ground
            hitAngleUp = Mathf.Abs(Vector2.Angle(_hitsStorage[i].normal, Vector2.up));
            State.SlopeAngleUp = hitAngleUp;
                		
		if (hitAngleUp > MaximumSlopeAngle)
		{
				if (movementDirection > 0)
					State.IsCollidingRight = true;
				else
					State.IsCollidingLeft = true;

			State.SlopeAngleOK = false;

			if (movementDirection <= 0)
                _newPosition.x = -Mathf.Abs(_hitsStorage[i].point.x - rayOriginRight.x) + _rayBoundsRectangle.width / 2 + RayOffset * 2;
			else
                _newPosition.x = Mathf.Abs(_hitsStorage[i].point.x - rayOriginRight.x) - _rayBoundsRectangle.width / 2 - RayOffset * 2;
            
            _contactList.Add(_hitsStorage[i]);
            _speed = new Vector2(0, _speed.y);
        					
            // Only the lowest wall hit clips the move.
            break;
		}                                 
        }                                 
    }                                     
}                                         
                                          
/// <summary>
/// Casts opposite to movementDirection, so it checks the trailing side. It only sets collision
/// flags and SlopeAngleDown; it never clips movement or records contacts. Its rays are 0.02 longer
/// than the forward pass.
/// </summary>
protected virtual void CastRaysToTheSidesLeft()                    
{                                                                                 
    // Positive values are tested first here, unlike in the forward pass.
    if (_speed.x > 0 || _externalForce.x > 0)
        movementDirection = 1;
    else if (_speed.x < 0 || _externalForce.x < 0)
        movementDirection = -1;

    float rayLength =  Mathf.Abs(_speed.x * Time.deltaTime) + _rayBoundsRectangle.width/2 + RayOffset * 2 + 0.02f;            

    Vector2 rayOriginRight = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin + _obstacleHeightTolerance);
    Vector2 rayOriginLeft = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax - _obstacleHeightTolerance);
    
    RaycastHit2D[] _hitsStorage = new RaycastHit2D[NumberOfHorizontalRays];

    for (int i = 0; i < NumberOfHorizontalRays; i++)
        {          
        
        Vector2 rayOrigin = Vector2.Lerp(rayOriginRight, rayOriginLeft, (float)i / (float)(NumberOfHorizontalRays - 1));                    

            if (State.WasGroundedLastFrame && (i == 0))
            {   
                _hitsStorage[i] = CorgiRayCast(rayOrigin, movementDirection * Vector2.left, rayLength, PlatformMask, true, Color.yellow);
            } 
            else
            {
                _hitsStorage[i] = CorgiRayCast(rayOrigin, movementDirection * Vector2.left, rayLength, PlatformMask & ~(EdgeColliderPlatformMask), true, Color.yellow);
            }

            
            
            if (_hitsStorage[i].distance > 0)
            {

                //Angle between collision point and the ground
                hitAngleDown = Mathf.Abs(Vector2.Angle(_hitsStorage[i].normal, Vector2.up));
                State.SlopeAngleDown = hitAngleDown;
                
                
                if (hitAngleDown > MaximumSlopeAngle)
                {
                    if (movementDirection > 0)
                        State.IsCollidingLeft = true;
                    else
                        State.IsCollidingRight = true;
                    State.SlopeAngleOK = false;     
                    }                                                                
                                
                }                                                        
            }                                                            
                                                                            
}                                                                 

//Cast rays below the controller, checks for the ground and moving platforms
protected virtual void CastRaysBelow()
{     
    
    // A displacement within ±_smallValue leaves both flags as Reset left them.
    if (_newPosition.y < -_smallValue)
    {
        State.IsFalling = true;
        State.Jumping = false;
    }
    else if (_newPosition.y > _smallValue)
    {
        State.IsFalling = false;
        State.Jumping = true;
    }
    
    // Origins sit RayOffset above the center, so the base length ends exactly at the bottom edge.
    // Example: height 2, RayOffset 0.05, falling 0.06 gives 1 + 0.05 + 0.06 = 1.11.
    float rayLength = _rayBoundsRectangle.height/2 + RayOffset;
    
    if (_newPosition.y < 0)
    {
        rayLength += Mathf.Abs(_newPosition.y);
    }
    
    // Shifted by the clipped horizontal move, so the test is made where the body is about to be.
    Vector2 rayOriginLeft = new Vector2(_rayBoundsRectangle.xMin + _newPosition.x, _rayBoundsRectangle.center.y +  RayOffset);
    Vector2 rayOriginRight = new Vector2(_rayBoundsRectangle.xMax + _newPosition.x, _rayBoundsRectangle.center.y + RayOffset);
    
    RaycastHit2D[] _hitsStorage = new RaycastHit2D[NumberOfVerticalRays];

    float closestVerticalPoint = _largeValue;
    int closestHitIndex = 0;
    bool hitAnything = false;

    for (int i = 0; i < NumberOfVerticalRays; i++)
    {
            Vector2 rayOrigin = Vector2.Lerp(rayOriginLeft, rayOriginRight, (float)i / (float)(NumberOfVerticalRays - 1));
            // While rising from the air, edge colliders are ignored so the body can pass up
            // through them.
            if ((_newPosition.y > 0f) && !State.WasGroundedLastFrame) {
                //player enemy
                _hitsStorage[i] = CorgiRayCast(rayOrigin, -Vector2.up, rayLength, PlatformMask & ~(EdgeColliderPlatformMask), true, Color.blue);

            } else {
                _hitsStorage[i] = CorgiRayCast(rayOrigin, -Vector2.up, rayLength, PlatformMask, true, Color.blue);
            }
            if (Mathf.Abs(_hitsStorage[closestHitIndex].point.y - rayOriginLeft.y) < _smallValue)
                break;                        
            if (_hitsStorage[i])
            {      
                hitAnything = true;

                // Keeps the nearest ground hit.
                if (_hitsStorage[i].distance < closestVerticalPoint)
                {                    
                    closestHitIndex = i;
                    closestVerticalPoint = _hitsStorage[i].distance;
                }                        
            }                                
        }                                    
                                            
                                            
        if (hitAnything)
        {                                    
            if (_speed.y < 0)
                _speed.y = 0;  
            State.IsFalling = false;            
            State.IsCollidingBelow = true;
            // Puts the bottom edge on the hit. Example: center y 1 (origin 1.05), hit y 0.2,
            // height 2 gives -0.85 + 1 + 0.05 = 0.2 upward.
            _newPosition.y = -Mathf.Abs(_hitsStorage[closestHitIndex].point.y - rayOriginLeft.y) + _rayBoundsRectangle.height/2 + RayOffset;

            // An upward external force this step, such as a jump, keeps rising motion and clears
            // the grounded flag.
            if (_externalForce.y > 0)
            {
                _newPosition.y += _speed.y * Time.deltaTime;
                State.IsCollidingBelow = false;
            }
            else            
                _externalForce.y = 0;
            
            // When the body rises onto ground from the air, its upward travel is kept.
            if (!State.WasGroundedLastFrame && (_speed.y > 0))
            {                                    
                _newPosition.y += _speed.y * Time.deltaTime;
            }  
            // Snaps tiny residues to zero so that the body rests exactly.
            if (Mathf.Abs(_newPosition.y) < _smallValue)                                                         
            {            
                _newPosition.y = 0;
            }
            
            MovingPlatforms movingPlatform = _hitsStorage[closestHitIndex].collider.GetComponent<MovingPlatforms>();
            State.OnAMovingPlatform = false;
            if (movingPlatform != null)
            {
                // Against a left wall with the platform moving right, or a right wall with it
                // moving left, the platform carry is skipped and the gravity value from the
                // previous step is kept.
                if ((State.IsCollidingLeft && movingPlatform.SpeedMovingPlatforms.x > 0 ) || (State.IsCollidingRight && movingPlatform.SpeedMovingPlatforms.x < 0 ))
                {
                    return;
                }
                
                _movingPlatformsCurrentGravity = _movingPlatformsGravity;
                State.OnAMovingPlatform = true;                
                // The platform's motion is applied directly here, and vertical displacement is
                // zeroed so that only the platform moves the body vertically.
                transform.Translate(movingPlatform.SpeedMovingPlatforms * Time.deltaTime);
                
                _newPosition.y = 0;
            }            
        }        
        else        
        {       
            _movingPlatformsCurrentGravity = 0;
            State.IsCollidingBelow = false;
        }               
    }
	
protected virtual void CastRaysAbove()
{                
    //Up
	float rayLength = State.IsGrounded ? RayOffset : _newPosition.y;
    rayLength += _rayBoundsRectangle.height/2;            
    bool hitAnything = false;
    Vector2 rayOriginLeft = new Vector2(_rayBoundsRectangle.xMin + _newPosition.x, _rayBoundsRectangle.center.y);
    Vector2 rayOriginRight = new Vector2(_rayBoundsRectangle.xMax + _newPosition.x, _rayBoundsRectangle.center.y);
    RaycastHit2D[] _hitsStorage = new RaycastHit2D[NumberOfVerticalRays];
    int closestHitIndex = 0;
    float closestDistance = _largeValue;

    for (int i = 0; i < NumberOfVerticalRays; i++)
    {
        Vector2 rayOrigin = Vector2.Lerp(rayOriginLeft, rayOriginRight, (float)i / (float)(NumberOfVerticalRays - 1));
        _hitsStorage[i] = CorgiRayCast(rayOrigin, Vector2.up, rayLength, PlatformMask & ~(EdgeColliderPlatformMask), true, Color.green);    
        if (_hitsStorage[i])
        {
            hitAnything = true;
            if (_hitsStorage[i].distance < closestDistance)
            {
                closestHitIndex = i;
                closestDistance = _hitsStorage[i].distance;
            }        
            
        }  
    }
    
    if (hitAnything)
    {       
        HitAbove = _hitsStorage[closestHitIndex].collider.gameObject;           
        _speed.y = 0;
        // Moves only until the top edge meets the ceiling. Example: closest distance 1.1, height 2
        // gives 0.1.
        _newPosition.y = closestDistance - _rayBoundsRectangle.height/2;

        // A grounded body is never pushed down by a ceiling.
        if (State.IsGrounded && _newPosition.y < 0)
                _newPosition.y = 0;

        State.IsCollidingAbove = true;
        
        // The first step of ceiling contact also stops horizontal motion.
        if (!State.WasTouchingTheCeilingLastFrame)
        {
            _newPosition.x = 0;
            _speed = new Vector2(0, _speed.y);
        }
	}
}

// Apply force two Rigidbody hit
protected virtual void OnCorgiColliderHit()
{
	foreach (RaycastHit2D _raycastHit2D in _contactList)
	{		            
		Rigidbody2D body = _raycastHit2D.collider.attachedRigidbody;

		if (body == null || body.isKinematic)
			return;		
        var pushDir = new Vector3(_externalForce.x, 0, 0);
        body.velocity = pushDir.normalized * Physics2DPushForce;
	}
}		
    #endregion
                                                                              
//set variable ray to BoxCollider2D                             
public virtual void SetRaysParameters()                         
{                                                                                                        
    // World-space axis-aligned bounds of the collider, plus a debug cross through its center.
    _rayBoundsRectangle = new Rect(_boxCollider.bounds.min.x, _boxCollider.bounds.min.y, _boxCollider.bounds.size.x, _boxCollider.bounds.size.y);
    
    Debug.DrawLine(new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin), new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax));
    Debug.DrawLine(new Vector2(_rayBoundsRectangle.xMin, _rayBoundsRectangle.center.y), new Vector2(_rayBoundsRectangle.xMax, _rayBoundsRectangle.center.y));
}

//range enable and disable
public virtual IEnumerator DisableCollisions(float duration)
{            
    CollisionsOff();
    yield return new WaitForSeconds(duration);
    CollisionsOn();        
}

public virtual void CollisionsOn()
{
    PlatformMask = _platformMaskSave;
    PlatformMask |= EdgeColliderPlatformMask;
    PlatformMask |= MovingPlatformMask;
}

public virtual void CollisionsOff()
{
    PlatformMask = 0;
}
                                     
/// <summary>
/// 0 disables the effect; the factor stays set until it is changed again.
/// </summary>
public virtual void SlowFall(float factor)
{
    _fallSlowFactor = factor;    
}

/// <summary>
/// Draws the ray in the scene view and returns the first hit; the returned value tests false when
/// nothing was hit.
/// </summary>
public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
{
    Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
    return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
}

}
