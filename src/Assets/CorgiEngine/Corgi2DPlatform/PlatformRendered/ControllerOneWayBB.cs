/*
 * Each frame, casts a row of downward rays across this collider's width, widened by Offset on both
 * sides, and sets the object's layer. It uses layer 0 when any ray hits PlatformMask while the
 * player's controller reports grounded, and layer 20 otherwise. The ray bounds come from the
 * BoxCollider2D fetched in Awake, while the ray length is fixed once in Start, so later size
 * changes move the rays but never lengthen them.
 */
using UnityEngine;
public class ControllerOneWayBB : MonoBehaviour
{

    private RaycastHit2D rayLeft;
    private RaycastHit2D rayRight;

    public float Offset = 0.5f;

    private float rayLength;

    public int NumberOfVerticalRays = 12;

    private float RayOffset = 0.1f;
    private Rect _rayBoundsRectangle;

    protected BoxCollider2D _boxCollider;

    public LayerMask PlatformMask;
    protected LayerMask _platformMaskSave;

    public GameObject gameObjR;
    public GameObject gameObjL;
    protected virtual void Awake()
    {
        _boxCollider = GetComponent<BoxCollider2D>();
        SetRaysParameters();

    }

    void Start()
    {
        // Half the collider height plus RayOffset plus 0.1, so a collider 1 unit tall gives 0.5 +
        // 0.1 + 0.1 = 0.7.
        rayLength = _rayBoundsRectangle.height / 2 + RayOffset + 0.1f;
    }

    private void Update()
    {
        CheckPlayer();
        // Bounds are refreshed after the check, so each check uses the previous frame's bounds, or
        // those set in Awake on the first frame.
        SetRaysParameters();
    }

    private void CheckPlayer()
    {
        Vector2 raystart = new Vector2(_rayBoundsRectangle.xMin - Offset, gameObjL.transform.position.y);
        Vector2 rayend = new Vector2(_rayBoundsRectangle.xMax + Offset, gameObjR.transform.position.y);
        RaycastHit2D[] rayhit = new RaycastHit2D[NumberOfVerticalRays];
        bool check = false;
        for (int i = 0; i < NumberOfVerticalRays; i++)
        {
            // Spreads origins evenly from start to end: with 12 rays, t = i/11, so ray 0 sits at
            // raystart and ray 11 at rayend, with y moving linearly between the two marker
            // objects' heights.
            Vector2 rayOrigin = Vector2.Lerp(raystart, rayend, (float)i / (float)(NumberOfVerticalRays - 1));
            rayhit[i] = CorgiRayCast(rayOrigin, Vector2.down, rayLength, PlatformMask, true, Color.blue);

            if (rayhit[i])
            {
                check = true;
            }
        }

        if (check && GameManager.Instance.Player._controller.State.IsGrounded)
        {
            CollisionsOff();
        }
        else
        {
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
    #region CollisionStateActions
    //Add all new conditions that affect how your 2DPlatform should behave about collisions here:
    public virtual void CollisionsOn()
    {

        gameObject.layer = 20;

    }

    public virtual void CollisionsOff()
    {
        gameObject.layer = 0;
    }
    #endregion

}
