// Stand-in for the Spine runtime: skeletons with a skin and an alpha, and animation states. The art
// is blank, so every animation lasts 1 s; a non-looping one raises End when it finishes.
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        internal readonly string skin;
        public float a = 1;

        internal Skeleton(string skin) { this.skin = skin; }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);

        public event StartEndDelegate End;

        string current;
        bool loop, ended;
        float time;
        int track;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == current && loop && this.loop) return;
            current = animationName;
            this.loop = loop;
            track = trackIndex;
            time = 0;
            ended = false;
        }

        internal void Update(float delta)
        {
            if (current == null || loop || ended) return;
            time += delta;
            if (time < 1) return;
            ended = true;
            if (End != null) End(this, track);
        }
    }
}

namespace Spine.Unity
{
    // Builds the skeleton with the initial skin.
    public class SkeletonRenderer : MonoBehaviour
    {
        public string initialSkinName = "default";
        public Spine.Skeleton skeleton;

        void Awake()
        {
            if (skeleton == null) Reset();
        }

        public virtual void Reset() { skeleton = new Spine.Skeleton(initialSkinName); }
    }
}

// Advances its animation state every frame.
public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
    public Spine.AnimationState state;

    public override void Reset()
    {
        base.Reset();
        state = new Spine.AnimationState();
    }

    void Update() { state.Update(Time.deltaTime); }
}
