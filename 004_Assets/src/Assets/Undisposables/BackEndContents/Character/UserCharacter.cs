/*
 * Moves the user's avatar around the town. RunToPos asks the Seeker for a path, OnPathComplete
 * stores its waypoints and starts the running loop, and Update walks toward each waypoint in turn
 * at a fixed speed; after the last one, Stop returns the avatar to standing. Initialized dresses
 * the front Spine avatar from the user's identity. Animations are skipped while the avatar or its
 * skeleton is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

// 마을을 돌아다니는 유저 아바타. 터치한 곳으로 뛰어간다.
public class UserCharacter : Character
{
	/// <summary>
	/// Units per second; at 60 frames per second this gives a step of 2.5 per frame.
	/// </summary>
	const float RUN_SPEED = 150f;

	SkeletonAnimation m_Avatar;
	Seeker m_Seeker;
	List<Vector3> m_Path;
	int m_PathIndex;
	CharacterIdentity m_Identity;

	void Awake()
	{
		m_Seeker = GetComponent<Seeker>();
		GameObject front = ObjectFinder.Seek(gameObject, "aniclip_Front");
		if (front != null)
			m_Avatar = front.GetComponent<SkeletonAnimation>();
	}

	// 내 정보를 받은 뒤 아바타를 입힌다.
	public void Initialized()
	{
		m_Identity = UserInfoManager.m_CharacterIdentity;
		SpineHelper.SetAvatarFromData(m_Avatar, m_Identity);
		SpineHelper.DisablePart(m_Avatar, SpineHelper.AvatarPart.MANDRAKE);
		Stop();
	}

	// 친구 마을 방문 등으로 아바타가 바뀌었을 때
	public void FriendAvatarInit(CharacterIdentity arg_Identity)
	{
		m_Identity = arg_Identity;
		Stop();
	}

	public void RunToPos(Vector2 arg_Pos)
	{
		// No path is requested while the Seeker is missing or disabled.
		if (m_Seeker == null || !m_Seeker.enabled)
			return;

		m_Seeker.StartPath(transform.position, arg_Pos, OnPathComplete);
	}

	public void RunToMand(GameObject arg_Mand)
	{
		RunToPos(arg_Mand.transform.position);
	}

	public void Happy()
	{
		Stop();
		PlayAnimation(Animation.HAPPY, false);
	}

	public void Unhappy()
	{
		Stop();
		PlayAnimation(Animation.NOHAPPY, false);
	}

	protected override void Update()
	{
		base.Update();

		if (m_Path == null)
			return;

		Vector3 target = m_Path[m_PathIndex];
		Vector3 move = target - transform.position;
		float step = RUN_SPEED * Time.deltaTime;
		// Snaps to the waypoint once it is within one step, so the avatar never overshoots it.
		if (move.magnitude <= step)
		{
			transform.position = target;
			m_PathIndex++;
			if (m_PathIndex >= m_Path.Count)
				Stop();
			return;
		}

		// Moving left keeps scale 1; moving right mirrors the avatar with an x scale of -1.
		transform.localScale = move.x < 0 ? Vector3.one : new Vector3(-1f, 1f, 1f);
		transform.position += move.normalized * step;
	}

	void OnPathComplete(Pathfinding.Path arg_Path)
	{
		// A failed or empty path is ignored, and any current path keeps running.
		if (arg_Path.error || arg_Path.vectorPath.Count == 0)
			return;

		m_Path = arg_Path.vectorPath;
		m_PathIndex = 0;
		PlayAnimation(Animation.RUNNING, true);
	}

	void Stop()
	{
		m_Path = null;
		PlayAnimation(Animation.STAND, true);
	}

	void PlayAnimation(Animation arg_Animation, bool arg_Loop)
	{
		if (m_Avatar == null || m_Avatar.SkeletonDataAsset == null)
			return;

		// Plays on track 0 by lowercase name, e.g. RUNNING plays "running".
		m_Avatar.state.SetAnimation(0, arg_Animation.ToString().ToLower(), arg_Loop);
	}
}
