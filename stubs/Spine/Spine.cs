// Stand-in for the Spine runtime (a renderer, not rebuilt): a skeleton holds named slots, skins keep
// the attachments set on them, a remapped clone is a new attachment, and the animation state keeps
// what plays on each track. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Attachment
    {
        public Attachment(string name)
        {
        }
    }

    public class Skin
    {
        public readonly string Name;
        internal readonly Dictionary<(int, string), Attachment> attachments = new Dictionary<(int, string), Attachment>();

        public Skin(string name)
        {
            Name = name;
        }

        public Attachment GetAttachment(int slotIndex, string name)
        {
            return attachments.TryGetValue((slotIndex, name), out var a) ? a : null;
        }

        public void SetAttachment(int slotIndex, string name, Attachment attachment)
        {
            attachments[(slotIndex, name)] = attachment;
        }

        public void Append(Skin skin)
        {
            foreach (var pair in skin.attachments)
                attachments[pair.Key] = pair.Value;
        }
    }

    public class SkeletonData
    {
        internal readonly List<string> slots = new List<string>();
        internal readonly List<Skin> skins = new List<Skin>();
        public Skin DefaultSkin = new Skin("default");

        public Skin FindSkin(string skinName)
        {
            return skins.Find(s => s.Name == skinName);
        }
    }

    public class Skeleton
    {
        public SkeletonData Data;

        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public int FindSlotIndex(string slotName)
        {
            return Data.slots.IndexOf(slotName);
        }

        /// <summary>
        /// Does nothing here, whereas Spine switches the skin used to look up attachments.
        /// </summary>
        public void SetSkin(Skin newSkin)
        {
        }

        public void SetSlotsToSetupPose()
        {
        }
    }

    public class TrackEntry
    {
        public string AnimationName;
    }

    public class AnimationState
    {
        internal readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Only records the name for the track; loop is ignored and nothing plays.
            return tracks[trackIndex] = new TrackEntry { AnimationName = animationName };
        }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSlot : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSkin : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAttachment : Attribute
    {
        public SpineAttachment(bool currentSkinOnly = true, string slotField = "", string skinField = "")
        {
        }
    }

    public class AtlasAssetBase : ScriptableObject
    {
        public Material[] materials = new Material[0];
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAssetBase[] atlasAssets = new AtlasAssetBase[0];
        internal SkeletonData data = new SkeletonData();
    }

    /// <summary>The renderer both skeleton components share: a skeleton from its data asset.</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        Skeleton skeleton;
        AnimationState state;

        public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
        public Skeleton Skeleton { get { return skeleton ?? (skeleton = new Skeleton(skeletonDataAsset.data)); } }
        public AnimationState AnimationState { get { return state ?? (state = new AnimationState()); } }

        public void Update(float deltaTime)
        {
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
    }

    public class SkeletonGraphic : SkeletonRenderer
    {
        public Texture OverrideTexture;
    }

    public class BoundingBoxFollower : MonoBehaviour
    {
        public void Initialize(bool overwrite = false)
        {
        }
    }
}

namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AttachmentCloneExtensions
    {
        public static Attachment GetRemappedClone(this Attachment o, Sprite sprite, Material sourceMaterial, bool premultiplyAlpha = true, bool cloneMeshesAsLinked = true, bool cloneBoundingBoxes = false)
        {
            // Returns a new, empty attachment and ignores the sprite and material, where Spine
            // copies the attachment onto the sprite's region.
            return new Attachment(null);
        }
    }

    public static class AtlasUtilities
    {
        public static Skin GetRepackedSkin(this Skin o, string newName, Material materialPropertySource, out Material outputMaterial, out Texture2D outputTexture)
        {
            // Copies the entries under the new name and returns a 1x1 texture and a new material;
            // no atlas is packed, unlike Spine.
            var repacked = new Skin(newName);
            repacked.Append(o);
            outputMaterial = new Material();
            outputTexture = new Texture2D(1, 1);
            return repacked;
        }
    }
}
