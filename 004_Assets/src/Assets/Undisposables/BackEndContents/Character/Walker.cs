/*
 * Drives a Spine-animated character that wanders a road made of two slopes meeting at a top point,
 * switches between walking and idling, and now and then shows a speech bubble with a random line
 * read from a local database. Start runs Init, which waits for skeleton data, reads the
 * personality and skin, places the character at a random spot, then starts Walk and the per-frame
 * Loop. Loop moves the character along WayPoints while WALKING and starts Idle at the last one;
 * Idle later starts Walk again. Talk cancels a pending Idle, plays a talk animation, then returns
 * to Idle. Loop_Talk waits 10–19 seconds, then makes a random child of the same parent, possibly
 * this one, talk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using Spine.Unity.MeshGeneration;
using UnityEngine;

public class Walker : Character {
    private int m_Uid;
    private float m_Speed;
    /// <summary>
    /// RoadLeftPoint and RoadRightPoint are the lower ends of two straight slopes that meet at
    /// RoadTopPoint; RoadTopCorner is the point a path passes through when it crosses from one side
    /// to the other.
    /// </summary>
    private Vector2 RoadLeftPoint = new Vector2(-1145, -500);
    private Vector2 RoadTopPoint = new Vector2(0, 73);
    private Vector2 RoadTopCorner = new Vector2(0, 45);
    private Vector2 RoadRightPoint = new Vector2(1145, -500);
    /// <summary>
    /// Filled by Walk through GetRandomPath with one or two points, and read by Loop and
    /// OnDrawGizmos.
    /// </summary>
    private Vector3[] WayPoints;
    private int m_CurrentWaypoint = 0;
    private GameObject TalkBox;
    /// <summary>
    /// Read from the database in Init and used as an animation-name suffix, such as "stand_A".
    /// </summary>
    private char m_Personality = 'A';
    /// <summary>
    /// Starts at DateTime.MinValue, so Loop hides the bubble on its first frame until Talk sets a
    /// real time.
    /// </summary>
    private DateTime TalkBoxHideTime;
    /// <summary>
    /// Kept so Talk can stop a waiting Idle before that Idle starts Walk during the conversation.
    /// </summary>
    private Coroutine m_IdleRoutine;

    public Walker() {}

    public void Initialize(int arg_UID) {
        m_Uid = arg_UID;
        TalkBox = ObjectFinder.Seek(gameObject, "TalkBox");
    }

    /// <summary>
    /// Always schedules the next talk, but only starts a new Talk when no bubble is already
    /// showing.
    /// </summary>
    public void StartTalk() {
        StartCoroutine(Loop_Talk());
        if (TalkBox.activeSelf) return;
        
        StartCoroutine(Talk());
    }

    public void WaitTalk() {
        StartCoroutine(Loop_Talk());
    }

    public void OnClick_Talk() {
        if (TalkBox.activeSelf) {
            TalkBox.SetActive(false);
        } else {
            StartCoroutine(Talk());
        }
    }

    private IEnumerator Init() {
       
        // The skin change and the animation lookups below need the skeleton data asset to be
        // assigned.
        while (m_Ani.SkeletonDataAsset == null) {
            yield return null;
        }

        var qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes",
                $"uid={m_Uid}",
                false, new[] {"personality", "skinid"});
        // Reads only the first row and assumes one exists for this uid.
        qr.Step();
        m_Personality = char.Parse(qr.GetString("personality"));
        var SkinName = qr.GetString("skinid");
        qr.Release();

        SpineHelper.ChangeSkin(m_Ani, SkinName);
        transform.position = GetRandomPos(UnityEngine.Random.Range(0, 2) == 0);
        
        StartCoroutine(Walk());
        StartCoroutine(Loop());
    }

    /// <summary>
    /// While m_Renderer is null, Walk and Loop are not started here, and Init starts them instead.
    /// </summary>
    void OnEnable() {
        if (m_Renderer != null) {
            StartCoroutine(Walk());
            StartCoroutine(Loop());
        }
    }

    protected override void Start() {
        base.Start();

        StartCoroutine(Init());
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }

    private enum State {
        IDLE,
        WALKING,
        TALK,
    }

    private State m_State = State.IDLE;

    private IEnumerator Loop() {
        while (true) {
            if (DateTime.Now > TalkBoxHideTime) {
                if (TalkBox.activeSelf) TalkBox.SetActive(false);
            }

            switch (m_State) {
                case State.WALKING:
                    // Step length is 40 × deltaTime × m_Speed; at 60 fps with speed 1 that is
                    // about 0.67 units per frame.
                    var move = (WayPoints[m_CurrentWaypoint] - transform.position).normalized;
                    move = move * 40f * Time.deltaTime * m_Speed;
                    // The character faces the default way when moving left and is mirrored when
                    // moving right; the bubble gets the same scale.
                    transform.localScale = move.x < 0 ? Vector3.one : new Vector3(-1f, 1f, 1f);
                    TalkBox.transform.localScale = move.x < 0 ? Vector3.one : new Vector3(-1f, 1f, 1f);
                    transform.localPosition += move;

                    // A waypoint counts as reached within 1 unit. After the last one, Idle sets
                    // the state to IDLE, so this branch stops running.
                    if (Vector3.Distance(transform.position, WayPoints[m_CurrentWaypoint]) < 1f) {
                        m_CurrentWaypoint++;
                        if (m_CurrentWaypoint >= WayPoints.Length) {
                            m_IdleRoutine = StartCoroutine(Idle());
                        }
                    }

                    break;
                case State.IDLE:
                    break;
                case State.TALK:
                    break;
            }

            yield return null;
        }
    }

    private IEnumerator Walk() {
        m_State = State.WALKING;

        m_CurrentWaypoint = 0;
        SpineHelper.ChangeMandrakeAnimation(m_Ani, Animation.WALK, m_Uid);
        // One value in [0.5, 1.5) sets both the animation speed and the travel speed, so the
        // animation keeps pace with the movement.
        var R = UnityEngine.Random.Range(0.5f, 1.5f);
        m_Ani.timeScale = R;
        m_Speed = R;

        WayPoints = GetRandomPath();

        yield return null;
    }

    private IEnumerator Idle() {
        m_State = State.IDLE;
        var animationName = $"stand_{m_Personality}";
        SpineHelper.ChangeMandrakeAnimation(m_Ani, Animation.STAND, m_Uid);
        var animationTime = m_Ani.skeleton.data.FindAnimation(animationName).duration;
        // The integer Range gives 1 to 4 loops of the stand animation; a 2 s animation with a roll
        // of 3 waits 6 s.
        var wait = animationTime * UnityEngine.Random.Range(1, 5);

        var spent = 0f;
        while (spent < wait) {
            yield return null;
            spent += Time.deltaTime;
        }

        // While a bubble is showing, the character stays idle instead of walking again.
        if (!TalkBox.activeSelf) StartCoroutine(Walk());
    }

    private IEnumerator Talk() {
        if (m_IdleRoutine != null) StopCoroutine(m_IdleRoutine);
        m_State = State.TALK;

        var qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, DBWrapper.GetMandTalkTableName(m_Uid),
            $"mand_id = {m_Uid}",
            false, new[] {"count(*) count"});

        if (qr.Step()) {
            var count = qr.GetInteger("count");
            // Picks a row index from 0 to count-1. The loop below steps random+1 times to reach
            // it, so random 2 takes three Steps and lands on the third row.
            var random = UnityEngine.Random.Range(0, count);
            qr.Release();
            qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, DBWrapper.GetMandTalkTableName(m_Uid),
                $"mand_id = {m_Uid}",
                false, new[] {"*"});
            for (var a = 0; a < random + 1; a++) {
                qr.Step();
            }
            

            var dialogue = qr.GetString("dialogue");
            dialogue = TextConvertor.Reserved_Word(dialogue);
            var animation = qr.GetString("animation");
            qr.Release();
            TalkBox.SetActive(true);
            var spr = ObjectFinder.Seek(TalkBox, "view_npctalk", "img_npc_icon").GetComponent<UISprite>();
            var lbl = ObjectFinder.Seek(TalkBox, "view_npctalk", "lbl_desc").GetComponent<UILabel>();
            Undisposables.m_ResourcePool.SetSprite(spr, AssetResourcePool.AtlasType.MAND_FACE, m_Uid);
            lbl.text = dialogue;
            // Loop hides the bubble once this time has passed, so each line stays up for about 2
            // seconds.
            TalkBoxHideTime = DateTime.Now.AddSeconds(2);
            

            var animationName = animation + "_" + m_Personality;
            // The upper-cased animation column is parsed into the Animation enum, while its
            // duration is looked up under "animation_personality".
            SpineHelper.ChangeMandrakeAnimation(m_Ani, (Animation) Enum.Parse(typeof(Animation), animation.ToUpper()), m_Uid);

            var animationTime = m_Ani.skeleton.data.FindAnimation(animationName).duration;

            // Resets the random walking speed so the wait below matches the real playback length.
            m_Ani.timeScale = 1;

            yield return new WaitForSeconds(animationTime);

            m_IdleRoutine = StartCoroutine(Idle());
        }
    }

    private IEnumerator Loop_Talk() {
        // The integer overload of Range gives whole seconds from 10 to 19.
        float interval = UnityEngine.Random.Range(10, 20);
        yield return new WaitForSeconds(interval);

        var count = transform.parent.childCount;
        var random = UnityEngine.Random.Range(0, count);
        var randomWalker = transform.parent.GetChild(random).GetComponent<Walker>();
        randomWalker.StartTalk();
    }

    /// <summary>
    /// Only hides the bubble; passing true does nothing.
    /// </summary>
    internal void UpdateIndicators(bool arg_Active) {
        if (!arg_Active) {
            TalkBox.SetActive(arg_Active);
        }
    }

    /// <summary>
    /// Picks a point at a random distance up the chosen slope from its lower end, then jitters it
    /// by up to ±30 on each axis. The left slope is about 1280 units long, from (-1145,-500) to
    /// (0,73).
    /// </summary>
    Vector3 GetRandomPos(bool arg_LeftSide) {
        var dist = arg_LeftSide ? 
            Vector2.Distance(RoadLeftPoint, RoadTopPoint) : Vector2.Distance(RoadRightPoint, RoadTopPoint);
        var randomDist = UnityEngine.Random.Range(0, dist);
        var pos = arg_LeftSide ?
            RoadLeftPoint + (RoadTopPoint - RoadLeftPoint).normalized * randomDist :
            RoadRightPoint + (RoadTopPoint - RoadRightPoint).normalized * randomDist;
        
        pos+=new Vector2(UnityEngine.Random.Range(-30f, 30f), UnityEngine.Random.Range(-30f, 30f));
        return pos;
    }

    /// <summary>
    /// A target on the same side is reached directly. Crossing to the other side first goes through
    /// RoadTopCorner, raised by 0–30.
    /// </summary>
    Vector3[] GetRandomPath() {
        var IsLeftSide = transform.position.x < 0;
        var GoLeft = UnityEngine.Random.Range(0, 2) == 0;
        var NextRandomPos = GetRandomPos(GoLeft);
        if (IsLeftSide == GoLeft) return new[] {  NextRandomPos }; 
        return new Vector3[] { RoadTopCorner + new Vector2(0, UnityEngine.Random.Range(0f, 30f)), NextRandomPos };
    }

    void OnDrawGizmos() {
        if (WayPoints == null || WayPoints.Length <= 0) return;
        Gizmos.color = Color.yellow;
        if (WayPoints.Length == 1) {
            Gizmos.DrawLine(transform.position, WayPoints[0]);
            Gizmos.DrawSphere(WayPoints[0], 10);
            
            return;
        }

        // With two waypoints, the path from the first point is drawn only while it is still the
        // target; after that, only the line to the second point is drawn.
        if (m_CurrentWaypoint == 0) {
            Gizmos.DrawLine(transform.position, WayPoints[0]);
            Gizmos.DrawLine(WayPoints[0], WayPoints[1]);
            Gizmos.DrawSphere(WayPoints[1], 10);
        } else {
            Gizmos.DrawLine(transform.position, WayPoints[1]);
            Gizmos.DrawSphere(WayPoints[1], 10);
        }
    }
}
