/*
 * Picks and plays the player character's sprite animation every frame and resizes its 2D box
 * collider to match, using the form and behaviour flags of the referenced MainCharacter. Update
 * copies the character's status into the tag field and lets Check fit the collider. It then tries
 * the Animation methods in a fixed priority order and stops at the first one that reports a match,
 * falling back to the idle clip. Each method takes its clip name prefix from tag: 0 Small, 1 Big,
 * 2 Fire, 3 Fly, 4 Ice. The throw, spin and slope-walk clips set isPlaying and start a timed
 * coroutine that clears it. While it is set, Update skips every check listed after its guard, so
 * the one-shot clip is not replaced.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Needs a BoxCollider2D on this object and a tk2dSpriteAnimator on it or on a child. Both are
/// fetched with GetComponent calls on every use rather than kept in fields.
/// </summary>
public class MainCharacterController : MonoBehaviour
{

    /// <summary>
    /// Supplies every input: status selects the form, BehaviorState holds the movement flags, and
    /// the ladder, net, tree, tree transfer and pole contact flags choose between the climbing
    /// clips. Update dereferences it every frame, so it has to be assigned before this object
    /// updates.
    /// </summary>
    public MainCharacter mainCharacterTest;

    /// <summary>
    /// Form index copied from status at the start of each Update and read by every Animation
    /// method. Inside this class the field hides the inherited Component.tag string, so tag means
    /// this int everywhere except Check, whose parameter of the same name shadows it.
    /// </summary>
    private int tag;
    /// <summary>
    /// Lock for one-shot clips. It is set when a throw, spin or slope-walk clip starts and cleared
    /// by WaitForPlay, WaitForSpin or WaitForWalk after their delays. Only the checks after the
    /// guard in Update respect it.
    /// </summary>
    private bool isPlaying;
    private bool isPlayingWalk;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so a change of form shows on the next Update without any
        // notification.
        tag = mainCharacterTest.status;

        // Collider sizing runs before the animation is chosen and regardless of which clip wins,
        // including while dead.
        Check(tag);

        #region [判斷目前的小馬利歐的狀態是哪一種 然後撥放該種狀態的動畫]
        // The order is the priority: the first method that returns true decides the clip for this
        // frame. Example: with Running and HoldTop both set, AnimationWalk rejects HoldTop and
        // AnimationWalkSlide needs WallClinging, so AnimationWalkLift plays the Walk Lift clip.
        if (AnimationDieBoss())
            return;
        if (AnimationDie())
            return;
        if (AnimationBurn())
            return;
        if (AnimationWalk())
            return;
        if (AnimationWalkSlide())
            return;
        if (AnimationWalkLift())
            return;
        if (AnimationJumpUp())
            return;
        if (AnimationJumpDown())
            return;
        if (AnimationClimbLadder())
            return;
        if (AnimationCrouch())
            return;
        if (AnimationJumpUpLift())
            return;
        if (AnimationJumpDownLift())
            return;
        // AnimationShotting returns true whenever Firing is set, whatever the form. Because of
        // that, no later check ever sees Firing true, and the Firing exclusions further down
        // always hold by the time they run.
        if (AnimationShotting())
          return;
        // Checks above this line run even while a locked clip plays; checks below are skipped
        // until a coroutine clears isPlaying. Example: Big Throw takes the lock, and for 0.48 s no
        // hold, sit, hover, stop or idle clip starts, but a jump or death still interrupts it.
        if (isPlaying)
            return;
        if (AnimationIdleHolde())
            return;
        if (AnimationWalkHolde())
            return;
        if (AnimationJumpUpHolde())
            return;
        if (AnimationJumpDownHolde())
            return;
        if (AnimationThrowBottom())
            return;
        if (AnimationFlySpin())
            return;
        if (AnimationSit())
            return;
        if (AnimationWalkInSlope())
            return;
        if (AnimationFlyHoverDown())
            return;
        if (AnimationFlyHoverUp())
            return;
        if (AnimationStop())
            return;
        if (AnimationClimbTree())
            return;
        if (AnimationFlag())
            return;
        if (AnimationFrozen())
            return;
        // Fallback when nothing matched. For a tag outside 0 to 4 it plays nothing, so the
        // previous clip keeps running.
        AnimationIdle();

        #endregion

    }

    #region [角色動畫]

    /// <summary>
    /// Death outranks everything except the boss death, and uses the Small Die clip for every form.
    /// </summary>
    private bool AnimationDie()
    {
        if (mainCharacterTest.BehaviorState.IsDead)
        {
            this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Die");
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Checked first, so Eaten Die wins over the normal death when both flags are set.
    /// </summary>
    private bool AnimationDieBoss()
    {
        if (mainCharacterTest.BehaviorState.DieBoss)
        {
            Debug.Log("??????");
            this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Eaten Die");
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Covers running or fast running without jumping, holding or stopping. Flags checked lower in
    /// the list, such as WallClinging or ClimpSlope, cannot override it while those conditions
    /// hold.
    /// </summary>
    private bool AnimationWalk()
    {
        // AnimationStop in this condition is a real call. When Stop is set it starts the Stop clip
        // here, the condition fails, and Update carries on down the list.
        if ((mainCharacterTest.BehaviorState.Running || mainCharacterTest.BehaviorState.RunFast) && !mainCharacterTest.BehaviorState.JumpUp && !mainCharacterTest.BehaviorState.JumpDown && !mainCharacterTest.BehaviorState.HoldBottom && !mainCharacterTest.BehaviorState.HoldTop && !AnimationStop())
        {
            // A status outside 0 to 4 plays nothing but still returns true, so no lower-priority
            // clip replaces the current one; the other per-form switches behave the same way.
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Walk");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Walk");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Walk");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Walk");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Walk");
                    break;
                default: break;
            }
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Frozen sits near the bottom of the list, so running, jumping or climbing clips win over it.
    /// Small form reuses its idle clip and larger forms reuse their crouch clips, matching the
    /// short collider that Check gives a frozen character.
    /// </summary>
    private bool AnimationFrozen()
    {
        if (mainCharacterTest.BehaviorState.Frozen)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Idle");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Crouch");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Crouch");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Crouch");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Crouch");
                    break;
                default: break;
            }
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Ladder, tree and flag climbing share the same two BehaviorState flags. Which clip plays
    /// depends on the contact flags read directly from mainCharacterTest.
    /// </summary>
    private bool AnimationClimbLadder()
    {
        if ((mainCharacterTest.BehaviorState.LadderColliding && mainCharacterTest.BehaviorState.LadderClimbing))
        {
            // Ladder or net contact. If neither is set the method returns false, so the tree and
            // flag checks later in Update can still claim the climb.
            if (mainCharacterTest.LadderColliding || mainCharacterTest.LadderNetColliding)
            {
                switch (tag)
                {
                    case 0:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Climb Ladder");
                        break;
                    case 1:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Climb Ladder");
                        break;
                    case 2:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Climb Ladder");
                        break;
                    case 3:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Climb Ladder");
                        break;
                    case 4:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Climb Ladder");
                        break;
                    default: break;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs after the isPlaying guard and after AnimationStop, so unlike the ladder climb it waits
    /// out a locked clip. When ladder and tree contact are both set, the ladder clip wins earlier
    /// in Update.
    /// </summary>
    private bool AnimationClimbTree()
    {
        if ((mainCharacterTest.BehaviorState.LadderColliding && mainCharacterTest.BehaviorState.LadderClimbing))
        {
            if (mainCharacterTest.TreeColliding || mainCharacterTest.TreeTransferColliding)
            {
                switch (tag)
                {
                    case 0:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Clim Tree");
                        break;
                    case 1:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Clim Tree");
                        break;
                    case 2:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Clim Tree");
                        break;
                    case 3:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Clim Tree");
                        break;
                    case 4:
                        this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Clim Tree");
                        break;
                    default: break;
                }
                return true;
            }
        }
        return false;
    }

    private bool AnimationFlag()
    {
        // Pole contact is tested in the same condition rather than nested. With tree and pole
        // contact both set, the tree clip wins because AnimationClimbTree runs first.
        if ((mainCharacterTest.BehaviorState.LadderColliding && mainCharacterTest.BehaviorState.LadderClimbing) && mainCharacterTest.PoleColliding)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Flag");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Flag");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Flag");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Flag");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Flag");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationCrouch()
    {
        // tag > 0 excludes the small form. A small character that is crouching falls through to
        // the later checks and ends on idle if nothing else matches.
        if (mainCharacterTest.BehaviorState.Crouching && tag > 0)
        { 
            switch(tag)
            {
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Crouch");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Crouch");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Crouch");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Crouch");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationWalkSlide()
    {
        // Plays the Wall Slide clips whenever WallClinging is set and returns true for any form.
        // It is ranked below AnimationWalk, so running without jumping or holding takes
        // precedence.
        if (mainCharacterTest.BehaviorState.WallClinging)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Wall Slide");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Wall Slide");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Wall Slide");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Wall Slide");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Wall Slide");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationWalkLift()
    {
        // Jumping is not excluded. A character that is running, holding on top and jumping
        // therefore plays Walk Lift instead of the jump lift clips checked after it.
        if (mainCharacterTest.BehaviorState.HoldTop && mainCharacterTest.BehaviorState.Running)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Walk Lift");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Walk Lift");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Walk Lift");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Walk Lift");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Walk Lift");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationJumpDownLift()
    {
        // Reached with HoldTop only when not Running, because AnimationWalkLift takes the running
        // case earlier.
        if (mainCharacterTest.BehaviorState.HoldTop && mainCharacterTest.BehaviorState.JumpDown)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Jump Down Lift");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Jump Down Lift");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Jump Down Lift");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Jump Down Lift");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Jump Down Lift");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }
    private bool AnimationJumpUpLift()
    {
        // Checked before AnimationJumpDownLift in Update, so the up clip wins if both jump flags
        // are set.
        if (mainCharacterTest.BehaviorState.HoldTop && mainCharacterTest.BehaviorState.JumpUp)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Jump Up Lift");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Jump Up Lift");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Jump Up Lift");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Jump Up Lift");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Jump Up Lift");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationJumpUp()
    {
        // Rising through the air without carrying, melee, upward hover or firing. Upward hovering
        // is left to AnimationFlyHoverUp lower in the list.
        if (mainCharacterTest.BehaviorState.JumpUp && !mainCharacterTest.BehaviorState.HoldBottom && !mainCharacterTest.BehaviorState.HoldTop && !mainCharacterTest.BehaviorState.MeleeAttacking && !mainCharacterTest.BehaviorState.HoverUp && !mainCharacterTest.BehaviorState.HoverUp && !mainCharacterTest.BehaviorState.Firing)
        {  
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Jump Up");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Jump Up");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Jump Up");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Jump Up");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Jump Up");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationJumpDown()
    {
        // Excluding ClimpSlope sends Running plus JumpDown plus ClimpSlope past this clip.
        // AnimationWalk also rejects JumpDown, so that combination reaches AnimationWalkInSlope.
        if (mainCharacterTest.BehaviorState.JumpDown && !mainCharacterTest.BehaviorState.HoldBottom && !mainCharacterTest.BehaviorState.HoldTop && !mainCharacterTest.BehaviorState.MeleeAttacking && !mainCharacterTest.BehaviorState.ClimpSlope && !mainCharacterTest.BehaviorState.HoverDown && !mainCharacterTest.BehaviorState.HoverUp && !mainCharacterTest.BehaviorState.Firing)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Jump Down");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Jump Down");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Jump Down");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Jump Down");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Jump Down");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Has no condition and no return value, and Update calls it as the last resort. It does not
    /// touch isPlaying.
    /// </summary>
    public void AnimationIdle()
    {
        switch (tag)
        {
            case 0:
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Idle");
                break;
            case 1:
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Idle");
                break;
            case 2:
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Idle");
                break;
            case 3:
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Idle");
                break;
            case 4:
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Idle");
                break;
            default: break;
        }
    }

    /// <summary>
    /// Only Fire (2) and Ice (4) have throw clips. Other forms play nothing but still return true,
    /// which ends Update for the frame while Firing is set.
    /// </summary>
    private bool AnimationShotting()
    {
        // Because this runs before the isPlaying guard, it is called on every frame that Firing
        // stays set and starts a new WaitForPlay each time. Whichever of those coroutines finishes
        // first clears the lock, even while later ones are still waiting.
        if (mainCharacterTest.BehaviorState.Firing)
        {
            switch(tag)
            {
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Throw");
                    // IsPlaying is queried right after Play. The lock is taken only if the
                    // animator reports the clip as running; otherwise it is cleared.
                    if (this.GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Fire Throw"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Throw");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Ice Throw"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
            }
            
            
            return true;
        }
        return false;
    }

    /// <summary>
    /// Started by name through StartCoroutine(string), so renaming it requires changing the string
    /// arguments too. The 0.48 s wait is the lock length for every throw clip, whatever each clip's
    /// own length.
    /// </summary>
    IEnumerator WaitForPlay()
    {
        yield return new WaitForSeconds(0.48f);
        isPlaying = false;
    }

    /// <summary>
    /// Carrying below while standing still. Update reaches it only when no earlier check matched
    /// and isPlaying is clear.
    /// </summary>
    private bool AnimationIdleHolde()
    {
        if (mainCharacterTest.BehaviorState.HoldBottom && !mainCharacterTest.BehaviorState.Running && !mainCharacterTest.BehaviorState.JumpUp && !mainCharacterTest.BehaviorState.JumpDown && !mainCharacterTest.BehaviorState.Firing)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Idle Hold");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Idle Hold");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Idle Hold");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Idle Hold");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Idle Hold");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationWalkHolde()
    {
        // Running while carrying below. The plain walk cannot take this case because AnimationWalk
        // rejects HoldBottom.
        if (mainCharacterTest.BehaviorState.HoldBottom && mainCharacterTest.BehaviorState.Running && !mainCharacterTest.BehaviorState.JumpUp && !mainCharacterTest.BehaviorState.JumpDown && !mainCharacterTest.BehaviorState.Firing)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Walk Hold");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Walk Hold");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Walk Hold");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Walk Hold");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Walk Hold");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationJumpUpHolde()
    {
        // Excludes Running but not JumpDown, so with both jump flags set this up clip wins over
        // AnimationJumpDownHolde. A carry that is both running and jumping matches none of the
        // four hold checks.
        if (mainCharacterTest.BehaviorState.HoldBottom && !mainCharacterTest.BehaviorState.Running && mainCharacterTest.BehaviorState.JumpUp)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Jump Up Hold");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Jump Up Hold");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Jump Up Hold");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Jump Up Hold");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Jump Up Hold");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationJumpDownHolde()
    {
        if (mainCharacterTest.BehaviorState.HoldBottom && !mainCharacterTest.BehaviorState.Running && !mainCharacterTest.BehaviorState.JumpUp && mainCharacterTest.BehaviorState.JumpDown && !mainCharacterTest.BehaviorState.Firing)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Jump Down Hold");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Jump Down Hold");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Jump Down Hold");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Jump Down Hold");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Jump Down Hold");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationThrowBottom()
    {
        // Every form has a throw clip and takes the 0.48 s lock. Because this check sits after the
        // guard, it runs only when no lock is active, so one coroutine starts per throw as long as
        // the animator reports the clip playing.
        if (mainCharacterTest.BehaviorState.ThrowBottom)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Throw Lift");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Small Throw Lift"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Throw");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Big Throw"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Throw");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Fire Throw"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Throw");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Fly Throw"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Throw");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Ice Throw"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForPlay");
                    }
                    else
                        isPlaying = false;
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationFlySpin()
    {
        // Melee counts as handled for every form, but only Fly (3) has a spin clip and a 0.3 s
        // lock through WaitForSpin. Other forms keep their current clip while MeleeAttacking is
        // set and no earlier check matches.
        if (mainCharacterTest.BehaviorState.MeleeAttacking)
        {
            switch (tag)
            {
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Spin");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Fly Spin"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForSpin");
                    }
                    else
                        isPlaying = false;
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    IEnumerator WaitForSpin()
    {
        // Started by name from AnimationFlySpin, so its name and that string must change together.
        yield return new WaitForSeconds(0.3f);
        isPlaying = false;
    }

    /// <summary>
    /// 0.2 s lock started by name from AnimationWalkInSlope, the shortest of the three.
    /// </summary>
    IEnumerator WaitForWalk()
    {
        yield return new WaitForSeconds(0.2f);
        isPlaying = false;
    }

    private bool AnimationWalkInSlope()
    {
        // Sit is tested earlier in Update and returns first, so the !Sit part always holds when
        // Update calls this. One route here is Running with JumpDown and ClimpSlope set, which
        // AnimationWalk and AnimationJumpDown both reject.
        if (mainCharacterTest.BehaviorState.Running && mainCharacterTest.BehaviorState.ClimpSlope && !mainCharacterTest.BehaviorState.Sit)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Walk");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Small Walk"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForWalk");
                    }
                    else
                        isPlaying = false;
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Walk");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Big Walk"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForWalk");
                    }
                    else
                        isPlaying = false;
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Walk");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Fire Walk"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForWalk");
                    }
                    else
                        isPlaying = false;
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Walk");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Fly Walk"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForWalk");
                    }
                    else
                        isPlaying = false;
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Walk");
                    if (GetComponentInChildren<tk2dSpriteAnimator>().IsPlaying("Ice Walk"))
                    {
                        isPlaying = true;
                        StartCoroutine("WaitForWalk");
                    }
                    else
                        isPlaying = false;
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationSit()
    {
        // Sitting outranks the slope-walk, hover, stop, tree, flag and frozen clips, but waits for
        // any active lock.
        if (mainCharacterTest.BehaviorState.Sit)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Sit");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Sit");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Sit");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Sit");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Sit");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationFlyHoverDown()
    {
        // AnimationWalkSlide returns true whenever WallClinging is set and runs higher up, so the
        // !WallClinging part always holds here. Only Fly (3) has a hover clip; other forms return
        // true without playing anything and still block the lower checks.
        if (mainCharacterTest.BehaviorState.HoverDown && !mainCharacterTest.BehaviorState.WallClinging)
        {
            switch (tag)
            {
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Hover Down");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationFlyHoverUp()
    {
        // Returns true for every form, but only Fly (3) plays a clip, so HoverUp on another form
        // keeps the current clip and skips stop, tree, flag, frozen and idle.
        if (mainCharacterTest.BehaviorState.HoverUp)
        {
            switch (tag)
            {
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Hover Up");
                    break;
                default: break;
            }
            return true;
        }
        return false; 
    }
    private bool AnimationStop()
    {
        // Also called from AnimationWalk's condition, so the Stop clip can start there before
        // Update reaches this entry in the list.
        if (mainCharacterTest.BehaviorState.Stop)
        {
            switch (tag)
            {
                case 0:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Stop");
                    break;
                case 1:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Stop");
                    break;
                case 2:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fire Stop");
                    break;
                case 3:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Fly Stop");
                    break;
                case 4:
                    this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Ice Stop");
                    break;
                default: break;
            }
            return true;
        }
        return false;
    }

    private bool AnimationBurn()
    {
        // Status 0 uses the small clip, and any other value, including values outside 0 to 4, uses
        // Big Burn. Ranked third, ahead of every movement clip.
        if (mainCharacterTest.BehaviorState.Burn)
        {
            if (tag == 0)
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Small Burn");
            else
                this.GetComponentInChildren<tk2dSpriteAnimator>().Play("Big Burn");
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Fits the BoxCollider2D to form and pose. Small, crouching or frozen gets 0.55 by 0.7 centred
    /// at y -0.05, spanning y -0.4 to 0.3. A larger form standing gets 0.55 by 1.4 at y 0.3,
    /// spanning -0.4 to 1.0, so the bottom edge stays at -0.4 when the form changes.
    /// </summary>
    public void Check(int tag)
    {
        // size and offset are Vector2 structs, so these are copies. Edits take effect only when
        // assigned back to the collider below.
        Vector2 boxColliderSize = this.GetComponent<BoxCollider2D>().size;
        Vector2 boxColliderSizeOffset = this.GetComponent<BoxCollider2D>().offset;
        // Crouching or Frozen takes this branch for any form, so a frozen Fire character gets the
        // short box. HoldBottom skips both branches because the block below sets the wide box.
        if ((tag == 0 || mainCharacterTest.BehaviorState.Crouching || mainCharacterTest.BehaviorState.Frozen) && !mainCharacterTest.BehaviorState.HoldBottom)
        {
            boxColliderSize.x = 0.55f;
            boxColliderSize.y = 0.7f;
            boxColliderSizeOffset.y = -0.05f;
            boxColliderSizeOffset.x = 0f;
            this.GetComponent<BoxCollider2D>().size = boxColliderSize;
            this.GetComponent<BoxCollider2D>().offset = boxColliderSizeOffset;
        }
        else if ((tag == 1 || tag == 2 || tag == 3 || tag == 4) && !mainCharacterTest.BehaviorState.Crouching && !mainCharacterTest.BehaviorState.HoldBottom)
        {
            boxColliderSize.x = 0.55f;
            boxColliderSize.y = 1.4f;
            boxColliderSizeOffset.y = 0.3f;
            boxColliderSizeOffset.x = 0f;
            this.GetComponent<BoxCollider2D>().size = boxColliderSize;
            this.GetComponent<BoxCollider2D>().offset = boxColliderSizeOffset;
        }

        // Holding widens the box to 1.7 and moves its centre to x 0.5, so it spans x -0.35 to 1.35
        // instead of -0.275 to 0.275. Height depends only on whether tag is 0; crouching and
        // freezing are ignored while holding.
        if (mainCharacterTest.BehaviorState.HoldBottom)
        {
            if (tag == 0)
            {

                boxColliderSize.x = 1.7f;
                boxColliderSize.y = 0.7f;
                boxColliderSizeOffset.y = -0.05f;
                boxColliderSizeOffset.x = 0.5f;
                this.GetComponent<BoxCollider2D>().size = boxColliderSize;
                this.GetComponent<BoxCollider2D>().offset = boxColliderSizeOffset;
            }
            else
            {

                boxColliderSize.x = 1.7f;
                boxColliderSize.y = 1.4f;
                boxColliderSizeOffset.y = 0.3f;
                boxColliderSizeOffset.x = 0.5f;
                this.GetComponent<BoxCollider2D>().size = boxColliderSize;
                this.GetComponent<BoxCollider2D>().offset = boxColliderSizeOffset;
            }

            
        }
        
    }
}
