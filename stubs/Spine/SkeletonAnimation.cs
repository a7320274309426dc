// Stand-in for spine-unity (namespace Spine.Unity): the SkeletonAnimation component and the
// SkeletonDataAsset holding the skeleton's animations. Only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>The animations a skeleton has; the host (the scene builder) fills it.</summary>
    public class SkeletonDataAsset : UnityEngine.Object
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        /// <summary>Declares an animation: its length and the events it fires (name, seconds from its start).</summary>
        public SkeletonDataAsset Add(string animation, float duration, params (string name, float time)[] events)
        {
            animations[animation] = new Animation(animation, duration, events);
            return this;
        }

        /// <summary>The declared animation, or null (an unknown animation lasts 1 s).</summary>
        public Animation FindAnimation(string animationName)
        {
            Animation a;
            return animationName != null && animations.TryGetValue(animationName, out a) ? a : null;
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [SerializeField] string _animationName = "";
        public bool loop;

        Spine.AnimationState m_State;
        Skeleton m_Skeleton;

        bool valid { get { return m_State != null && ReferenceEquals(m_State.owner, this); } }

        public Spine.AnimationState state
        {
            get
            {
                Initialize(false);
                return m_State;
            }
        }

        public Spine.AnimationState AnimationState { get { return state; } }

        public Skeleton skeleton
        {
            get
            {
                Initialize(false);
                return m_Skeleton;
            }
        }

        /// <summary>Builds the skeleton and its state and plays _animationName; does nothing when
        /// already built unless overwrite is true.</summary>
        public void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            m_State = new Spine.AnimationState(FindAnimation, this);
            m_Skeleton = new Skeleton();
            if (!string.IsNullOrEmpty(_animationName)) m_State.SetAnimation(0, _animationName, loop);
        }

        Animation FindAnimation(string animationName)
        {
            return skeletonDataAsset != null ? skeletonDataAsset.FindAnimation(animationName) : null;
        }

        void Awake()
        {
            Initialize(false);
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
