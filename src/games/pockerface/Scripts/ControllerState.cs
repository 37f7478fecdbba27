/*
 * Holds the collision and movement flags of a character controller. IsGrounded has no storage of
 * its own and simply returns IsCollidingBelow. Reset clears most flags, sets IsFalling to true and
 * zeroes both slope angles.
 */
using UnityEngine;

public class ControllerState
{
    public bool IsCollidingRight { get; set; }
    public bool IsCollidingLeft { get; set; }
    public bool IsCollidingAbove { get; set; }
    public bool IsCollidingBelow { get; set; }
    public bool IsGrounded { get { return IsCollidingBelow; } }
    public bool IsFalling { get; set; }
    public bool Jumping { get; set; }
    public bool WasGroundedLastFrame { get; set; }
    public bool WasTouchingTheCeilingLastFrame { get; set; }
    public bool JustGotGrounded { get; set; }
    public float SlopeAngleUp { get; set; }
    public float SlopeAngleDown { get; set; }
    public bool SlopeAngleOK { get; set; }
    public bool OnAMovingPlatform { get; set; }

    /// <summary>
    /// Reset leaves IsCollidingBelow, WasGroundedLastFrame, WasTouchingTheCeilingLastFrame and
    /// OnAMovingPlatform unchanged, so IsGrounded survives a Reset.
    /// </summary>
    public void Reset()
    {
        IsCollidingLeft = false;
        IsCollidingRight = false;
        IsCollidingAbove = false;
        SlopeAngleOK = false;
        JustGotGrounded = false;
        IsFalling = true;
        Jumping = false;
        SlopeAngleUp = 0f;
        SlopeAngleDown = 0f;
    }
}
