// Stand-in for Spine (spine-csharp / spine-unity, the 3.x era API the scripts call): no skeleton is drawn; SkeletonAnimation keeps its
// data asset, animation tracks and time, and on Update fires Complete/End when a track's animation (1 s unless the data says otherwise) ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration) { Name = name; this.duration = duration; }

		public string Name { get; }
		public float duration;
	}

	public class SkeletonData
	{
		internal readonly Dictionary<string, float> m_Durations = new Dictionary<string, float>();

		// Without real data any name is an animation of the listed length, else 1 s.
		public Animation FindAnimation(string animationName) =>
			animationName == null ? null : new Animation(animationName, m_Durations.TryGetValue(animationName, out float d) ? d : 1f);
	}

	public class Skeleton
	{
		public Skeleton(SkeletonData data) { this.data = data; }

		public SkeletonData data;
		public float R = 1f, G = 1f, B = 1f, A = 1f;

		// slot name -> attachment name (null: the slot shows nothing)
		readonly Dictionary<string, string> m_Attachments = new Dictionary<string, string>();

		/// <summary>
		/// Does nothing here; spine-csharp resets every bone and slot to the setup pose.
		/// </summary>
		public void SetToSetupPose() { }

		/// <summary>
		/// Stores any pair; spine-csharp throws when the slot or the attachment is not found.
		/// </summary>
		public void SetAttachment(string slotName, string attachmentName) => m_Attachments[slotName] = attachmentName;
	}

	public class TrackEntry
	{
		public delegate void TrackDelegate(AnimationState state, int trackIndex);

		internal int m_LoopCount;

		internal int m_TrackIndex;
		internal bool m_Loop;

		public Animation Animation { get; internal set; }
		public float time;
		public float TimeScale { get; set; } = 1f;

		public event TrackDelegate End;

		internal void RaiseEnd(AnimationState s) => End?.Invoke(s, m_TrackIndex);

		public override string ToString() => Animation?.Name ?? "<none>";
	}

	public class AnimationState
	{
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		readonly SkeletonData m_Data;
		readonly List<TrackEntry> m_Tracks = new List<TrackEntry>();

		public AnimationState(SkeletonData data) { m_Data = data; }

		public float TimeScale { get; set; } = 1f;

		public event CompleteDelegate Complete;

		public TrackEntry GetCurrent(int trackIndex) => trackIndex < m_Tracks.Count ? m_Tracks[trackIndex] : null;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (m_Tracks.Count <= trackIndex)
				m_Tracks.Add(null);
			TrackEntry old = m_Tracks[trackIndex];
			var entry = new TrackEntry { Animation = m_Data.FindAnimation(animationName), m_TrackIndex = trackIndex, m_Loop = loop };
			m_Tracks[trackIndex] = entry;
			old?.RaiseEnd(this);
			return entry;
		}

		public void ClearTracks()
		{
			for (int i = 0; i < m_Tracks.Count; i++)
				ClearTrack(i);
		}

		internal void ClearTrack(int trackIndex)
		{
			TrackEntry e = GetCurrent(trackIndex);
			if (e == null)
				return;
			m_Tracks[trackIndex] = null;
			e.RaiseEnd(this);
		}

		public void Update(float delta)
		{
			for (int i = 0; i < m_Tracks.Count; i++)
			{
				TrackEntry e = m_Tracks[i];
				if (e == null)
					continue;
				e.time += delta * TimeScale * e.TimeScale;
				float d = Math.Max(e.Animation?.duration ?? 0f, 0.0001f);
				if (e.time < d * (e.m_LoopCount + 1))
					continue;
				e.m_LoopCount++;
				Complete?.Invoke(this, i, e.m_LoopCount);
				if (!e.m_Loop && m_Tracks.Count > i && m_Tracks[i] == e)
					ClearTrack(i);
			}
		}

		public override string ToString() => GetCurrent(0)?.ToString() ?? "<none>";
	}
}

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public Material[] materials = Array.Empty<Material>();
	}

	// "animations" maps animation names to lengths in seconds.
	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets = Array.Empty<AtlasAsset>();
		public Dictionary<string, float> animations = new Dictionary<string, float>();
		SkeletonData m_Data;

		internal SkeletonData GetSkeletonData()
		{
			if (m_Data == null)
			{
				m_Data = new SkeletonData();
				foreach (KeyValuePair<string, float> a in animations)
					m_Data.m_Durations[a.Key] = a.Value;
			}
			return m_Data;
		}
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		protected Skeleton m_Skeleton;

		public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

		public Skeleton skeleton
		{
			get
			{
				if (m_Skeleton == null)
					Initialize(false);
				return m_Skeleton;
			}
		}

		public virtual void Awake() => Initialize(false);

		public virtual void Initialize(bool overwrite)
		{
			if (m_Skeleton != null && !overwrite)
				return;
			m_Skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : new SkeletonData());
		}
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		[SerializeField] string _animationName;
		public bool loop;
		public float timeScale = 1f;
		Spine.AnimationState m_State;

		public Spine.AnimationState state
		{
			get
			{
				if (m_State == null)
					Initialize(false);
				return m_State;
			}
		}

		public Spine.AnimationState AnimationState => state;

		public string AnimationName
		{
			get => state.GetCurrent(0)?.Animation?.Name ?? _animationName;
			set
			{
				_animationName = value;
				if (string.IsNullOrEmpty(value))
					state.ClearTrack(0);
				else
					state.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (m_State != null && !overwrite)
				return;
			m_Skeleton = null;
			base.Initialize(true);
			m_State = new Spine.AnimationState(m_Skeleton.data);
			if (!string.IsNullOrEmpty(_animationName))
				m_State.SetAnimation(0, _animationName, loop);
		}

		public virtual void Update() => Update(UnityEngine.Time.deltaTime);

		public virtual void Update(float deltaTime)
		{
			if (m_State != null)
				m_State.Update(deltaTime * timeScale);
		}
	}
}
