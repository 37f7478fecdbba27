/*
 * Moves a BoxCollider2D character kinematically by raycasting, without rigidbody physics. Each
 * FixedUpdate adds gravity to _speed and turns it into a tentative displacement, _newPosition. The
 * side, below and above ray passes then trim or redirect that displacement and set the State
 * flags, and a single Translate applies the result. The next speed is derived back from the
 * displacement actually applied, so an axis that was blocked loses its speed. Other code steers it
 * through the Add/Set force methods, SlowFall and the collision-mask switches. Recorded external
 * force lasts only until the end of the next physics step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller : MonoBehaviour
{
    /// <summary>
    /// Side-ray origins are inset by this amount from the bottom and top edges of the ray bounds.
    /// </summary>
    protected const float _obstacleHeightTolerance = 0.05f;
    /// <summary>
    /// Starting value for the closest hit distance in the vertical passes; any real hit is shorter
    /// and replaces it.
    /// </summary>
    protected const float _largeValue = 500f;
    /// <summary>
    /// Extra gravity applied while standing on a MovingPlatforms object, pressing the character
    /// onto it. CastRaysBelow sets it back to zero on any other ground or with no ground.
    /// </summary>
    protected const float _movingPlatformsGravity = -250f;

    public Vector2 _speed;
    /// <summary>
    /// Forces given through the Add/Set methods since the last physics step, cleared at the end of
    /// FixedUpdate. A negative x turns the side rays left, a positive y lets the character leave
    /// the ground, and x gives the push direction in OnCorgiColliderHit.
    /// </summary>
    protected Vector2 _externalForce;
    /// <summary>
    /// World-space displacement for the current step; the ray passes rewrite it before it is
    /// applied.
    /// </summary>
    protected Vector2 _newPosition;
    protected BoxCollider2D _boxCollider;
    protected Transform _transform;
    /// <summary>
    /// Zero disables slowing. Any other value multiplies vertical speed on every physics step; for
    /// example, 0.5 halves it each step.
    /// </summary>
    public float _fallSlowFactor = 0f;
    public float _movingPlatformsCurrentGravity;
    /// <summary>
    /// World-space copy of the box collider bounds; every ray origin and length is measured from
    /// it.
    /// </summary>
    protected Rect _rayBoundsRectangle;
    /// <summary>
    /// Side hits from the right-hand pass that OnCorgiColliderHit may push; cleared at the start of
    /// each FixedUpdate.
    /// </summary>
    protected List<RaycastHit2D> _contactList;
    /// <summary>
    /// Inspector value of PlatformMask before Awake merges the other masks into it, kept so
    /// CollisionsOn can rebuild the merged mask.
    /// </summary>
    protected LayerMask _platformMaskSave;
    public LayerMask _ground;
    /// <summary>
    /// Angle between the latest right-pass hit normal and up, in degrees: 0 for flat ground, 90 for
    /// a vertical wall.
    /// </summary>
    public float hitAngleUp;
    float hitAngleDown;

    public GameObject CheckOneWayRight;
    public GameObject CheckOneWayLeft;
    public float OffSet;

    MovingPlatforms movingPlatforms;
    Vector2 speedMoving;

    public float Gravity = -15f;
    public float MaximumSlopeAngle = 45f;
    public float SpeedAccelerationOnGround = 10f;
    public float SpeedAccelerationInAir = 5f;
    protected float _smallValue = 0.0001f;

    [Space(10)]
    [Header("Raycasting")]
    public int NumberOfHorizontalRays = 8;
    public int NumberOfVerticalRays = 8;
    public float RayOffset = 0.05f;

    [Space(10)]
    [Header("Collision Masks")]
    public LayerMask PlatformMask = 0;
    public LayerMask MovingPlatformMask = 0;
    public LayerMask EdgeColliderPlatformMask = 0;

    public float Physics2DPushForce = 2.0f;

    /// <summary>
    /// After each step, speed is clamped on each axis to plus or minus these values.
    /// </summary>
    public Vector2 MaxVelocity = new Vector2(200f, 200f);

    public ControllerState State { get; protected set; }
    public GameObject StandingOn { get; protected set; }
    public Vector2 Speed { get { return _speed; } }
    public GameObject HitAbove { get; protected set; }
    /// <summary>
    /// The collider offset and size are scaled by localScale so these properties are in world
    /// units; BottomPosition lies half the scaled height below the centre.
    /// </summary>
    public Vector3 ColliderCenter { get { Vector3 returnValue = Vector3.Scale(transform.localScale, _boxCollider.offset); return returnValue; } }
    public Vector3 ColliderPosition { get { Vector3 returnValue = transform.position + ColliderCenter; return returnValue; } }
    public Vector3 ColliderSize { get { Vector3 returnValue = Vector3.Scale(transform.localScale, _boxCollider.size); return returnValue; } }
    public Vector3 BottomPosition { get { Vector3 returnValue = new Vector3(ColliderPosition.x, ColliderPosition.y - ColliderSize.y / 2, ColliderPosition.z); return returnValue; } }

    protected virtual void Awake()
    {
        _transform = transform;
        _contactList = new List<RaycastHit2D>();
        _boxCollider = GetComponent<BoxCollider2D>();
        State = new ControllerState();

        _platformMaskSave = PlatformMask;

        // From here on, platforms, edge-collider platforms and moving platforms are all solid.
        // Passes that must ignore edge colliders subtract EdgeColliderPlatformMask again.
        PlatformMask = (int)PlatformMask | (int)EdgeColliderPlatformMask;
        PlatformMask = (int)PlatformMask | (int)MovingPlatformMask;

        State.Reset();

        SetRaysParameters();
    }

    private void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Changes the speed now and also records the force in _externalForce, so this physics step
    /// treats it as an outside force.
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
    /// Replaces both the speed and the recorded force; SetForce(Vector2.zero) stops the character.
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
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With Gravity -15 and a 0.02 s
        // step, vertical speed drops by 0.3 per step, plus 5 more while on a moving platform (-250
        // × 0.02).
        _speed.y += (Gravity + _movingPlatformsCurrentGravity) * Time.deltaTime;    // Apply gravity

        if (_fallSlowFactor != 0)
        {
            _speed.y *= _fallSlowFactor;
        }

        _newPosition = Speed * Time.deltaTime;  // Calculate new position before moving player

        // Saved before State.Reset clears the flags; the passes use them to tell landing apart
        // from standing.
        State.WasGroundedLastFrame = State.IsCollidingBelow;
        State.WasTouchingTheCeilingLastFrame = State.IsCollidingAbove;

        State.Reset();  // Reset all flags of Controller State

        // Bounds must match the collider's current place before any ray is cast.
        SetRaysParameters(); // Recalculate Raycasting bounds & Ray

        // Cast new rays to the sides
        CastRaysToTheSidesRight();
        // The side passes run first, so the right pass may already have shortened _newPosition.x
        // when the vertical passes offset their origins by it.
        CastRaysToTheSidesLeft();

        // Cast new rays to below and above player
        CastRaysBelow();
        // Runs last and only when not moving down after CastRaysBelow, so it can cut an upward
        // displacement.
        CastRaysAbove();


        _transform.Translate(_newPosition, Space.World); // After calculating Controller position Applying position to Player

        // Recomputes the bounds for the moved collider.
        SetRaysParameters();



        if (Time.deltaTime > 0)
        {
            // Speed becomes the distance actually moved per second. If a wall cut a planned 0.2
            // step to 0.1 at 0.02 s, x speed drops from 10 to 5. The guard skips this when the
            // step is zero.
            _speed = _newPosition / Time.deltaTime;     // Calculate speed
        }

        _speed.x = Mathf.Clamp(_speed.x, -MaxVelocity.x, MaxVelocity.x);
        _speed.y = Mathf.Clamp(_speed.y, -MaxVelocity.y, MaxVelocity.y);

        // True only on the step that goes from not grounded to grounded.
        if (!State.WasGroundedLastFrame && State.IsCollidingBelow)
        {
            State.JustGotGrounded = true;
        }


        if (State.IsCollidingLeft || State.IsCollidingRight || State.IsCollidingBelow || State.IsCollidingRight)
        {
            OnCorgiColliderHit();
        }

        // External forces count for one step only.
        _externalForce.x = 0;
        _externalForce.y = 0;
    }

    public virtual void ResetMovingPlatformsGravity()
    {
        _movingPlatformsCurrentGravity = 0;
    }

    /// <summary>
    /// Casts rays from the collider's vertical centre line toward the movement side, which is left
    /// when speed x or external force x is negative. Horizontal movement stops at the first ray
    /// that hits a surface steeper than MaximumSlopeAngle. Gentler hits only update SlopeAngleUp.
    /// </summary>
    protected virtual void CastRaysToTheSidesRight()
    {
        float directionX = 1f;

        if ((_speed.x < 0) || (_externalForce.x < 0))
        {
            directionX = -1f;
        }

        // The ray reaches past the collider edge by this step's travel plus a margin. With width
        // 1, RayOffset 0.05 and speed 10 at 0.02 s, that is 0.2 + 0.5 + 0.1 + 0.02 = 0.82.
        float rayDistance = Mathf.Abs(_speed.x * Time.deltaTime) + _rayBoundsRectangle.width / 2 + RayOffset * 2f + 0.02f;
        Vector2 rayOriginMin = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin + _obstacleHeightTolerance);
        Vector2 rayOriginMax = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax - _obstacleHeightTolerance);
        RaycastHit2D[] _raysResult = new RaycastHit2D[NumberOfHorizontalRays];

        for (int i = 0; i < NumberOfHorizontalRays; i++)
        {
            // Origins are spread evenly from bottom to top; with 8 rays, t takes the values 0,
            // 1/7, …, 1.
            Vector2 rayOrigin = Vector2.Lerp(rayOriginMin, rayOriginMax, ((float)i / (NumberOfHorizontalRays - 1)));
            // Edge-collider platforms can be hit only by the lowest ray, and only when the
            // character was grounded last step.
            if (State.WasGroundedLastFrame && i == 0)
            {
                _raysResult[i] = CorgiRayCast(rayOrigin, directionX * Vector2.right, rayDistance, PlatformMask, true, Color.red);
            }
            else
            {

                _raysResult[i] = CorgiRayCast(rayOrigin, directionX * Vector2.right, rayDistance, PlatformMask & ~EdgeColliderPlatformMask, true, Color.red);
            }

            RaycastHit2D raysResult = _raysResult[i];

            // if the ray collides with something
            if (raysResult.distance > 0)
            {
                hitAngleUp = Mathf.Abs(Vector2.Angle(raysResult.normal, Vector2.up));
                State.SlopeAngleUp = hitAngleUp;

                // Only surfaces steeper than the limit block. With the default 45, a 90° wall
                // blocks and a 30° slope is passed over.
                if (hitAngleUp > MaximumSlopeAngle)
                {

                    CheckOneWayRight = raysResult.collider.gameObject;


                    // A steep hit on the OneWayPlatforms layer never blocks sideways movement. The
                    // return ends the whole pass, so the remaining rays are not cast.
                    if (CheckOneWayRight.layer == LayerMask.NameToLayer("OneWayPlatforms"))
                    { //if the ray hit a oneWayPlatform.

                        if (directionX > 0)
                        {
                            State.IsCollidingRight = false;
                        }
                        else
                        {
                            State.IsCollidingLeft = false;
                        }
                        return;
                    }



                    if (directionX > 0)
                    {
                        State.IsCollidingRight = true;
                    }
                    else
                    {
                        State.IsCollidingLeft = true;
                    }

                    State.SlopeAngleOK = false;

                    // we set our new transform position to the point of collision, adjusted by the skin width
                    if (directionX <= 0)
                    {
                        // The character moves only up to the wall, keeping a gap of 2 × RayOffset.
                        // For a hit 0.7 to the right with width 1 and RayOffset 0.05, the move is
                        // 0.7 − 0.5 − 0.1 = 0.1.
                        _newPosition.x = -Mathf.Abs(raysResult.point.x - rayOriginMin.x) + _rayBoundsRectangle.width / 2 + RayOffset * 2f;
                    }
                    else
                    {
                        _newPosition.x = Mathf.Abs(raysResult.point.x - rayOriginMin.x) - _rayBoundsRectangle.width / 2 - RayOffset * 2f;
                    }



                    // we add the hit raycast to our list of contact
                    _contactList.Add(raysResult);

                    // we reset the speed of potential forces

                    _speed = new Vector2(0, _speed.y);

                    // One blocking hit is enough; the remaining rays are skipped.
                    break;

                }
            }
        }
    }

    /// <summary>
    /// Second side pass with the same ray layout, cast along directionX × Vector2.left, so with
    /// rightward motion the rays go left. It records only SlopeAngleDown and the
    /// IsCollidingLeft/IsCollidingRight flags. It leaves _newPosition, _speed and the contact list
    /// unchanged, and it keeps scanning after a blocking hit.
    /// </summary>
    protected virtual void CastRaysToTheSidesLeft()
    {
        float directionX = 1f;

        if ((_speed.x < 0) || (_externalForce.x < 0))
        {
            directionX = -1f;
        }

        float rayDistance = Mathf.Abs(_speed.x * Time.deltaTime) + _rayBoundsRectangle.width / 2 + RayOffset * 2f + 0.02f;
        Vector2 rayOriginMin = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin + _obstacleHeightTolerance);
        Vector2 rayOriginMax = new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax - _obstacleHeightTolerance);
        RaycastHit2D[] _raysResult = new RaycastHit2D[NumberOfHorizontalRays];

        for (int i = 0; i < NumberOfHorizontalRays; i++)
        {
            Vector2 rayOrigin = Vector2.Lerp(rayOriginMin, rayOriginMax, ((float)i / (NumberOfHorizontalRays - 1)));
            if (State.WasGroundedLastFrame && i == 0)
            {
                _raysResult[i] = CorgiRayCast(rayOrigin, directionX * Vector2.left, rayDistance, PlatformMask, true, Color.yellow);
            }
            else
            {
                _raysResult[i] = CorgiRayCast(rayOrigin, directionX * Vector2.left, rayDistance, PlatformMask & ~EdgeColliderPlatformMask, true, Color.yellow);
            }

            RaycastHit2D raysResult = _raysResult[i];



            // if the ray collides with something
            if (raysResult.distance > 0)
            {
                hitAngleDown = Mathf.Abs(Vector2.Angle(raysResult.normal, Vector2.up));
                State.SlopeAngleDown = hitAngleDown;

                if (hitAngleDown > MaximumSlopeAngle)
                {

                    CheckOneWayLeft = raysResult.collider.gameObject;

                    if (CheckOneWayLeft.layer == LayerMask.NameToLayer("OneWayPlatforms"))
                    { //if the ray hit a oneWayPlatform.



                        if (directionX > 0)
                        {
                            State.IsCollidingRight = false;
                        }
                        else
                        {
                            State.IsCollidingLeft = false;
                        }
                        return;
                    }


                    if (directionX > 0)
                    {
                        State.IsCollidingLeft = true;
                    }
                    else
                    {
                        State.IsCollidingRight = true;
                    }

                    State.SlopeAngleOK = false;
                }
            }
        }
    }


    /// <summary>
    /// Sets IsFalling/Jumping from the vertical direction of this step. It then casts rays down
    /// from just above the collider centre and snaps onto the nearest hit. It also handles rising
    /// through one-way platforms, leaving the ground under an upward external force, and riding
    /// MovingPlatforms.
    /// </summary>
    protected virtual void CastRaysBelow()
    {
        // if we're going up, no need to cast rays below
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
        // if Gravity is positive, that's goig up.
        // so if IsFalling is false, we're not going down.
        if (Gravity > 0 && !State.IsFalling)
        {

            return;
        }
        // The rays reach the collider bottom plus the planned drop. With height 1, RayOffset 0.05
        // and a fall of 0.2, the length is 0.75 from centre + 0.05.
        float rayDistance = _rayBoundsRectangle.height / 2 + RayOffset;
        if (_newPosition.y < 0)
        {
            rayDistance += Mathf.Abs(_newPosition.y);
        }
        // Origins span the collider's width at the x it will have after this step's horizontal
        // move.
        Vector2 rayOriginMin = new Vector2(_rayBoundsRectangle.xMin + _newPosition.x, _rayBoundsRectangle.center.y + RayOffset);
        Vector2 rayOriginMax = new Vector2(_rayBoundsRectangle.xMax + _newPosition.x, _rayBoundsRectangle.center.y + RayOffset);
        RaycastHit2D[] _raysResult = new RaycastHit2D[NumberOfVerticalRays];

        float closestDistance = _largeValue;
        int closestRay = 0;
        bool hitConnected = false;

        for (int i = 0; i < NumberOfVerticalRays; i++)
        {

            Vector2 rayOrigin = Vector2.Lerp(rayOriginMin, rayOriginMax, ((float)i / (NumberOfVerticalRays - 1)));
            // While rising and not grounded last step, edge-collider platforms are ignored.
            if (_newPosition.y > 0 && !State.WasGroundedLastFrame)
            {
                _raysResult[i] = CorgiRayCast(rayOrigin, -Vector2.up, rayDistance, PlatformMask & ~EdgeColliderPlatformMask, true, Color.blue);
            }

            else
            {
                _raysResult[i] = CorgiRayCast(rayOrigin, -Vector2.up, rayDistance, PlatformMask, true, Color.blue);
            }
            // Casting stops once the current closest ray's hit point lies within _smallValue of
            // the origin height.
            if (Mathf.Abs(_raysResult[closestRay].point.y - rayOriginMin.y) < _smallValue)
            {


                break;
            }
            // A RaycastHit2D converts to true only when it hit a collider.
            if ((_raysResult[i]))
            {
                hitConnected = true;
                if (_raysResult[i].distance < closestDistance)
                {
                    closestRay = i;
                    closestDistance = _raysResult[i].distance;
                }
            }

        }

        if (hitConnected)
        {
            StandingOn = _raysResult[closestRay].collider.gameObject;

            if (!State.WasGroundedLastFrame)
            {
                // When arriving from the air, a one-way platform hit less than half the collider
                // height below the origin is not treated as ground, so a character rising through
                // it is not caught.
                if (closestDistance < _rayBoundsRectangle.size.y / 2 && StandingOn.layer == LayerMask.NameToLayer("OneWayPlatforms"))
                {

                    State.IsCollidingBelow = false;
                    return;
                }
            }


            // Landing snaps the collider bottom onto the hit. With height 1, RayOffset 0.05 and a
            // hit 0.6 below the origin, _newPosition.y becomes −0.6 + 0.5 + 0.05 = −0.05.
            State.IsFalling = false;
            State.IsCollidingBelow = true;

            // we set our new transform position to the point of collision, adjusted by the skin width
            _newPosition.y = -Mathf.Abs(_raysResult[closestRay].point.y - rayOriginMin.y) + _rayBoundsRectangle.height / 2 + RayOffset;

            // An upward external force this step adds the rising speed back and clears the
            // grounded flag, so the character leaves the ground.
            if (_externalForce.y > 0)
            {
                _newPosition.y += _speed.y * Time.deltaTime;
                State.IsCollidingBelow = false;
            }
            if (!State.WasGroundedLastFrame && _speed.y > 0)
            {
                _newPosition.y += _speed.y * Time.deltaTime;
            }
            // Tiny leftovers are zeroed so the character does not jitter on the ground.
            if (Mathf.Abs(_newPosition.y) < _smallValue)
            {
                _newPosition.y = 0;
            }

            movingPlatforms = _raysResult[closestRay].collider.GetComponent<MovingPlatforms>();

            State.OnAMovingPlatform = false;
            if (movingPlatforms != null)
            {


                _movingPlatformsCurrentGravity = _movingPlatformsGravity;
                State.OnAMovingPlatform = true;

                // When the platform moves toward a side the character is already blocked on, only
                // its vertical motion is carried over.
                if (movingPlatforms.SpeedMovingPlatforms.x < 0f && State.IsCollidingLeft || movingPlatforms.SpeedMovingPlatforms.x > 0f && State.IsCollidingRight)
                {
                    speedMoving = new Vector2(0, movingPlatforms.SpeedMovingPlatforms.y);
                }
                else
                {
                    speedMoving = movingPlatforms.SpeedMovingPlatforms;
                }

                // Carries the character with the platform directly on the transform.
                // _newPosition.y is then zeroed, so the ground snap is not applied on top of it.
                transform.Translate(speedMoving * Time.deltaTime);

                _newPosition.y = 0;
               
            }
            else
            {
                _movingPlatformsCurrentGravity = 0;
            }
        }
        else
        {

            // Without ground, the extra moving-platform gravity is dropped.
            _movingPlatformsCurrentGravity = 0;
            State.IsCollidingBelow = false;
        }
    }


    /// <summary>
    /// Skipped when moving down. Casts rays up from the collider centre far enough to reach the top
    /// edge plus this step's rise, or plus RayOffset when grounded. On a hit it stops vertical
    /// speed and limits the rise so the top meets the ceiling.
    /// </summary>
    protected virtual void CastRaysAbove()
    {
        if (_newPosition.y < 0)
        {

            return;
        }
        float rayDistance = State.IsGrounded ? RayOffset : _newPosition.y;
        rayDistance += _rayBoundsRectangle.height / 2;

        bool hitConnected = false;

        Vector2 rayOriginMin = new Vector2(_rayBoundsRectangle.xMin + _newPosition.x, _rayBoundsRectangle.center.y);
        Vector2 rayOriginMax = new Vector2(_rayBoundsRectangle.xMax + _newPosition.x, _rayBoundsRectangle.center.y);
        RaycastHit2D[] _raysResult = new RaycastHit2D[NumberOfVerticalRays];

        float closestDistance = _largeValue;

        // we cast our rays
        for (int i = 0; i < NumberOfVerticalRays; i++)
        {
            Vector2 rayOrigin = Vector2.Lerp(rayOriginMin, rayOriginMax, ((float)i / (NumberOfVerticalRays - 1)));
            _raysResult[i] = CorgiRayCast(rayOrigin, Vector2.up, rayDistance, PlatformMask & ~EdgeColliderPlatformMask, true, Color.green);
            if (_raysResult[i])
            {
                hitConnected = true;

                if (_raysResult[i].distance < closestDistance)
                {
                    closestDistance = _raysResult[i].distance;
                }
            }
        }


        if (hitConnected)
        {
            _speed.y = 0f;
            // With height 1 and the closest hit 0.6 above centre, the rise becomes 0.1.
            _newPosition.y = closestDistance - _rayBoundsRectangle.height / 2;

            if (State.IsGrounded && _newPosition.y < 0)
            {
                _newPosition.y = 0;
            }

            State.IsCollidingAbove = true;

            // Horizontal movement is cancelled only on the first step the character touches the
            // ceiling.
            if (!State.WasTouchingTheCeilingLastFrame)
            {
                _newPosition.x = 0;
                _speed = new Vector2(0, _speed.y);
            }
        }
    }

    /// <summary>
    /// Pushes rigidbodies the character ran into, setting their velocity to Physics2DPushForce in
    /// the sign of this step's external x force. A zero external x gives a zero vector and stops
    /// the body. Only right-pass contacts are in the list, and the first contact without a dynamic
    /// body ends the loop.
    /// </summary>
    protected virtual void OnCorgiColliderHit()
    {
        // we loop through our contact list
        foreach (RaycastHit2D _raycast in _contactList)
        {
            // we get a reference to our rigidbody
            Rigidbody2D body = _raycast.collider.attachedRigidbody;
            // if it's kinematic, we bail, as we'll apply the force to the platform
            if ((body == null) || (body.isKinematic)) { return; }
            // we decide from which side we're coming
            Vector3 globalForce = new Vector3(_externalForce.x, 0, 0);
            body.velocity = globalForce.normalized * Physics2DPushForce;
        }
    }

    /// <summary>
    /// Copies the collider's world bounds into _rayBoundsRectangle. The two debug lines draw its
    /// centre cross.
    /// </summary>
    public virtual void SetRaysParameters()
    {
        


        _rayBoundsRectangle = new Rect(_boxCollider.bounds.min.x, _boxCollider.bounds.min.y, _boxCollider.bounds.size.x, _boxCollider.bounds.size.y);
        Debug.DrawLine(new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMin), new Vector2(_rayBoundsRectangle.center.x, _rayBoundsRectangle.yMax));
        Debug.DrawLine(new Vector2(_rayBoundsRectangle.xMin, _rayBoundsRectangle.center.y), new Vector2(_rayBoundsRectangle.xMax, _rayBoundsRectangle.center.y));
    }

    /// <summary>
    /// Must be run with StartCoroutine. For duration seconds of scaled time only the _ground layers
    /// stay solid, then the merged mask is restored.
    /// </summary>
    public virtual IEnumerator DisableCollisions(float duration)
    {
        CollisionsOff();
        yield return new WaitForSeconds(duration);
        CollisionsOn();
    }

    public virtual void CollisionsOn()
    {
        PlatformMask = _platformMaskSave;
        PlatformMask = (int)PlatformMask | (int)EdgeColliderPlatformMask;
        PlatformMask = (int)PlatformMask | (int)MovingPlatformMask;
    }

    public virtual void CollisionsOff()
    {

        PlatformMask = _ground;
    }

    /// <summary>
    /// Nothing is solid until CollisionsOn is called.
    /// </summary>
    public virtual void CollisionsOffAll()
    {

        PlatformMask = 0;
    }

    public virtual void SlowFall(float factor)
    {
        _fallSlowFactor = factor;
    }

    /// <summary>
    /// Physics2D.Raycast with the ray also drawn for debugging; the debug argument is not read.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);

        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }
}
