/*
 * Moves and animates one Spine mandrake on a map. SetUid or SetFakeUid chooses the avatar, and
 * SetTransform fixes the start and goal position and scale. Update then advances position and
 * scale each frame by per-second deltas, mirrors the sprite to face its direction and re-sorts it
 * by height. SetState swaps the animation for the shown avatar.
 */
using UnityEngine;

public class character : MonoBehaviour
{
    private int uid = 0;
    /// <summary>
    /// Avatar actually shown. It equals uid except after SetFakeUid, and it selects the animation
    /// set in SetState.
    /// </summary>
    private int displayUid = 0;
    private State state = State.NONE;

    private Vector2 PosOrigin;
    private Vector2 PosGoal;
    private Vector2 ScaleOrigin;
    private Vector2 ScaleGoal;
    private float TimeScale;

    private bool moving = false;

    private Vector2 direction;
    private Vector2 scale;
    public enum State
    {
        NONE,
        STAND,
        WALK,
        RUN,
        RUN_HOTDOG,
        HAPPY,
        UNHAPPY
    }

    public void SetTransform(Vector2 posOrigin, Vector2 posGoal, Vector2 scaleOrigin, Vector2 scaleGoal, float timeScale)
    {
        this.PosOrigin = posOrigin;
        this.PosGoal = posGoal;

        // Both deltas are per unit time, because Update adds them times deltaTime and TimeScale.
        // For example, origin (0,0), goal (100,-50) and TimeScale 1 cover the full offset after
        // one second of frames.
        direction = PosGoal - PosOrigin;
        transform.localPosition = posOrigin;

        this.ScaleOrigin = scaleOrigin;
        this.ScaleGoal = scaleGoal;

        scale = ScaleGoal - ScaleOrigin;
        this.transform.localScale = scaleOrigin;

        this.TimeScale = timeScale;

        // Lower y draws in front: a y of -120 gives order 120, and a y of 30 gives -30.
        GetComponent<Renderer>().sortingOrder = -(int)transform.localPosition.y;
        GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = TimeScale;
    }

    public void Move()
    {
        moving = true;
    }

    public void SetState(State state, bool force = false)
    {
        // Repeating the current state does not restart its animation unless force is set; NONE
        // stores the state without changing the animation.
        if (!force && this.state == state)
        {
            return;
        }
        this.state = state;

        switch (state)
        {
            case State.STAND:
                SpineHelper.ChangeMandrakeAnimation(GetComponent<Spine.Unity.SkeletonAnimation>(), Character.Animation.STAND, displayUid, true);
                break;
            case State.WALK:
                SpineHelper.ChangeMandrakeAnimation(GetComponent<Spine.Unity.SkeletonAnimation>(), Character.Animation.WALK, displayUid, true);
                break;
            case State.RUN:
                SpineHelper.ChangeMandrakeAnimation(GetComponent<Spine.Unity.SkeletonAnimation>(), Character.Animation.RUNNING, displayUid, true);
                break;
            case State.RUN_HOTDOG:
                SpineHelper.ChangeMandrakeAnimation(GetComponent<Spine.Unity.SkeletonAnimation>(), Character.Animation.RUNNING_HOTDOG, displayUid, true);
                break;
            case State.HAPPY:
                SpineHelper.ChangeMandrakeAnimation(GetComponent<Spine.Unity.SkeletonAnimation>(), Character.Animation.HAPPY, displayUid, true);
                break;
            case State.UNHAPPY:
                SpineHelper.ChangeMandrakeAnimation(GetComponent<Spine.Unity.SkeletonAnimation>(), Character.Animation.NOHAPPY, displayUid, true);
                break;
        }
    }

    public void SetHotdog(int id)
    {
        Spine.Unity.SkeletonAnimation renderer = GetComponent<Spine.Unity.SkeletonAnimation>();
        // id 0 maps to skin "3_hotdog1", id 1 to "3_hotdog2".
        string skin = string.Format("3_hotdog{0}", id + 1);

        SpineHelper.SwapAvatarPart(GetComponent<Spine.Unity.SkeletonAnimation>(), SpineHelper.AvatarPart.WEAPON, skin);
    }

    public void SetUid(int uid)
    {
        this.uid = uid;
        displayUid = uid;

        // Loads the skeleton first when no data asset is set, so the avatar change has a skeleton.
        if (GetComponent<Spine.Unity.SkeletonAnimation>().SkeletonDataAsset == null) {
            GetComponent<CharacterLoader>().Load();
        }

        SpineHelper.ChangeMandrakeAvatar(GetComponent<Spine.Unity.SkeletonAnimation>(), displayUid, true);
    }

    public void SetFakeUid(int uid, int fakeUid)
    {
        // uid must be set before GetFakeUid, which reads it.
        this.uid = uid;
        displayUid = GetFakeUid();
        SpineHelper.ChangeMandrakeAvatar(GetComponent<Spine.Unity.SkeletonAnimation>(), displayUid, true);

        // The fakeUid's skin goes into the HAT slot on top of the shown avatar.
        SpineHelper.SwapAvatarPart(GetComponent<Spine.Unity.SkeletonAnimation>(), SpineHelper.AvatarPart.HAT, DBWrapper.GetSkinNameByMandrakeId(fakeUid));
    }

    public void SetAnimationTimeScale(float scale)
    {
        GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = scale;
    }

    public int GetUid()
    {
        return uid;
    }

    private int GetFakeUid()
    {
        // Uses the previous uid when the Mandrakes table has that row: uid 7 shows 6 if row 6
        // exists, and otherwise shows 7.
        if (LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid = {0}", uid - 1), false, new string[] { "uid" }).Step())
        {
            return uid - 1;
        }
        else
        {
            return uid;
        }
    }

    private void Update()
    {
        GetComponent<Renderer>().sortingOrder = -(int)transform.localPosition.y;

        // Keeps the x scale magnitude and makes it negative when moving right, which mirrors the
        // sprite.
        transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x) * (direction.x > 0 ? -1 : 1), transform.localScale.y);
        transform.localPosition += (Vector3)direction * Time.deltaTime * TimeScale;
        transform.localScale += (Vector3)scale * Time.deltaTime * TimeScale;

        if (transform.localPosition.y < ScaleGoal.y)
        {
            moving = false;
        }
    }

}
