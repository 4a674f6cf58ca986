// Stand-in for Spine (spine-unity, the skeleton animation runtime, which can't be had here): the animated skeleton component,
// keeping the animation each track plays and the ones queued after it; its data holds no animation until one is given.
using System.Collections.Generic;

public class SkeletonAnimation : UnityEngine.MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();
    public Spine.Skeleton skeleton = new Spine.Skeleton();

    // The animation that track 0 plays.
    public string AnimationName
    {
        get
        {
            List<Spine.TrackEntry> track;
            return state.Tracks.TryGetValue(0, out track) && track.Count > 0 ? track[0].Animation : null;
        }
    }

    // Rebuilds the skeleton from its asset: nothing plays until an animation is set again.
    public void Reset()
    {
        state = new Spine.AnimationState();
    }
}

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration;
    }

    public class SkeletonData
    {
        public List<Animation> Animations = new List<Animation>();

        public Animation FindAnimation(string name)
        {
            return Animations.Find(a => a.Name == name);
        }
    }

    public class Skeleton
    {
        public SkeletonData Data = new SkeletonData();
    }

    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
        public float Delay;
    }

    public class AnimationState
    {
        // Per track: the entry playing first, then the queued ones.
        public readonly Dictionary<int, List<TrackEntry>> Tracks = new Dictionary<int, List<TrackEntry>>();

        public delegate void StartEndDelegate(AnimationState state, int trackIndex);

        // An animation starts on a track.
        public event StartEndDelegate Start;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Tracks[trackIndex] = new List<TrackEntry>();
            TrackEntry entry = AddAnimation(trackIndex, animationName, loop, 0);
            if (Start != null) Start(this, trackIndex);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (!Tracks.ContainsKey(trackIndex)) Tracks[trackIndex] = new List<TrackEntry>();
            TrackEntry entry = new TrackEntry { Animation = animationName, Loop = loop, Delay = delay };
            Tracks[trackIndex].Add(entry);
            return entry;
        }
    }
}
