/*
 * A Unity component that dresses a Spine skeleton with sprites picked at runtime. The public
 * Select methods take an integer code and look it up in the shared CharacterInfo.characterInfo
 * tables. They store the resulting sprites in per-part fields and then call Apply. Apply clones
 * each template attachment from the base skin, remaps it onto its chosen sprite and writes it into
 * a reusable custom skin. It then either repacks that skin together with the default skin into one
 * new atlas, or sets the custom skin directly. Awake caches the SkeletonAnimation, Start grabs its
 * AnimationState and applies once, and the four animation methods play looping clips on track 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using Spine;

namespace Spine.Unity.Examples
{
    public class CharacterSetting_Boy : MonoBehaviour
    {
        /// <summary>
        /// These four animation names are picked in the inspector and only read by the animation
        /// methods at the end of the class; each one is played looping on track 0.
        /// </summary>
        [SpineAnimation]
        public string idleAnimationName;
        [SpineAnimation]
        public string danceAnimationName;
        [SpineAnimation]
        public string hurrayAnimationName;
        [SpineAnimation]
        public string waistAnimationName;

        /// <summary>
        /// hairCode and hairColorCode both start at 0 and are kept between calls, so changing one
        /// of them reuses the other's last value when DecideHair picks the sprite.
        /// </summary>
        private int hairCode;
        private int hairColorCode;
        /// <summary>
        /// eyesCode is the index DecideEyes uses into the eye colour table.
        /// </summary>
        private int eyesCode;
        private int clothes_topCode;
        private int clothes_pantsCode;
        private int clothes_shoesCode;

        /// <summary>
        /// Every part uses the same three fields. The Sprite is what Apply draws. The slot name and
        /// attachment key locate the template attachment in templateAttachmentsSkin whose geometry
        /// is cloned, and the clone is stored under that same slot and key in the custom skin.
        /// </summary>
        [HeaderAttribute("Visor")]
        public Sprite eyesSprite;
        [SpineSlot]
        public string eyesSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "eyesSlot", skinField: "baseSkinName")]
        public string eyesKey;

        [HeaderAttribute("Front_hair")]
        public Sprite front_hairSprite;
        [SpineSlot]
        public string front_hairSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "front_hairSlot", skinField: "baseSkinName")]
        public string front_hairKey;


        [HeaderAttribute("Mouth")]
        public Sprite mouthSprite;
        [SpineSlot]
        public string mouthSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "mouthSlot", skinField: "baseSkinName")]
        public string mouthKey;

        [HeaderAttribute("Top")]
        public Sprite body_centerSprite;
        [SpineSlot]
        public string body_centerSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "body_centerSlot", skinField: "baseSkinName")]
        public string body_centerKey;

        /// <summary>
        /// The arm and shoulder sprites have no header of their own; SelectClothes_Top fills them
        /// together with body_centerSprite.
        /// </summary>
        public Sprite left_arm1Sprite;
        [SpineSlot]
        public string left_arm1Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "left_arm1Slot", skinField: "baseSkinName")]
        public string left_arm1Key;

        public Sprite left_arm2Sprite;
        [SpineSlot]
        public string left_arm2Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "left_arm2Slot", skinField: "baseSkinName")]
        public string left_arm2Key;

        public Sprite right_arm1Sprite;
        [SpineSlot]
        public string right_arm1Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "right_arm1Slot", skinField: "baseSkinName")]
        public string right_arm1Key;

        public Sprite right_arm2Sprite;
        [SpineSlot]
        public string right_arm2Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "right_arm2Slot", skinField: "baseSkinName")]
        public string right_arm2Key;

        public Sprite left_shoulderSprite;
        [SpineSlot]
        public string left_shoulderSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "left_shoulderSlot", skinField: "baseSkinName")]
        public string left_shoulderKey;

        public Sprite right_shoulderSprite;
        [SpineSlot]
        public string right_shoulderSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "right_shoulderSlot", skinField: "baseSkinName")]
        public string right_shoulderKey;

        [HeaderAttribute("Pants")]
        public Sprite pants_centerSprite;
        [SpineSlot]
        public string pants_centerSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "pants_centerSlot", skinField: "baseSkinName")]
        public string pants_centerKey;

        /// <summary>
        /// The leg sprites are filled by SelectClothes_Pants and the two foot sprites by
        /// SelectClothes_Shoes.
        /// </summary>
        public Sprite left_leg1Sprite;
        [SpineSlot]
        public string left_leg1Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "left_leg1Slot", skinField: "baseSkinName")]
        public string left_leg1Key;

        public Sprite left_leg2Sprite;
        [SpineSlot]
        public string left_leg2Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "left_leg2Slot", skinField: "baseSkinName")]
        public string left_leg2Key;

        public Sprite right_leg1Sprite;
        [SpineSlot]
        public string right_leg1Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "right_leg1Slot", skinField: "baseSkinName")]
        public string right_leg1Key;

        public Sprite right_leg2Sprite;
        [SpineSlot]
        public string right_leg2Slot;
        [SpineAttachment(currentSkinOnly: true, slotField: "right_leg2Slot", skinField: "baseSkinName")]
        public string right_leg2Key;

        public Sprite left_footSprite;
        [SpineSlot]
        public string left_footSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "left_footSlot", skinField: "baseSkinName")]
        public string left_footKey;

        public Sprite right_footSprite;
        [SpineSlot]
        public string right_footSlot;
        [SpineAttachment(currentSkinOnly: true, slotField: "right_footSlot", skinField: "baseSkinName")]
        public string right_footKey;

        /// <summary>
        /// Optional. After a repack Apply re-initializes it so its bounding boxes follow the new
        /// skin; it is left untouched when repack is false.
        /// </summary>
        public BoundingBoxFollower bbFollower;

        [HeaderAttribute("Do not assign")]
        public Texture2D runtimeAtlas;
        public Material runtimeMaterial;

        bool backHair = true;
        /// <summary>
        /// Created lazily on the first Apply and then reused. Each Apply overwrites the same slot
        /// and key entries, so the skin never grows beyond one attachment per configured part.
        /// </summary>
        Skin customSkin;
        /// <summary>
        /// This material is passed to every remapped clone and is the source material for
        /// repacking. OnValidate fills it from the skeleton's first atlas material when it is
        /// empty.
        /// </summary>
        public Material sourceMaterial;
        SkeletonAnimation skeletonAnimation;
        public AnimationState spineAnimationState;
        /// <summary>
        /// The name of the skin whose attachments serve as templates. Apply needs it to name a skin
        /// present in the skeleton data, because the result of FindSkin is used without a check.
        /// </summary>
        [SpineSkin]
        public string templateAttachmentsSkin = "base";
        /// <summary>
        /// When true, Apply merges the default and custom skins into one freshly packed texture.
        /// When false, the skeleton renders the custom skin's attachments against the original
        /// material setup.
        /// </summary>
        [HeaderAttribute("Runtime Repack")]
        public bool repack = true;

        /// <summary>
        /// Runs in the editor when inspector values change. It only fills sourceMaterial when it is
        /// null, taking the first material of the first atlas asset, so a material assigned by hand
        /// is never replaced.
        /// </summary>
        void OnValidate()
        {

            if ((sourceMaterial == null))
            {
                skeletonAnimation = GetComponent<SkeletonAnimation>();
                if ((skeletonAnimation != null))
                {
                    sourceMaterial = skeletonAnimation.SkeletonDataAsset.atlasAssets[0].materials[0];
                }
            }
        }

        /// <summary>
        /// Caches the component in Awake, which Unity runs before Start, so Start can read
        /// AnimationState from it.
        /// </summary>
        void Awake()
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }

        // Use this for initialization
        void Start()
        {
            // The animation methods depend on this cached state, so calling them before Start has
            // run leaves spineAnimationState null. Apply then builds the first skin from whatever
            // sprites the inspector holds.
            spineAnimationState = skeletonAnimation.AnimationState;
            Apply();
        }

        /// <summary>
        /// Stores the style and re-derives the sprite using the current colour. For example,
        /// SelectHair(2) with hairColorCode 1 picks boyHair[2].front_hair[1] and then rebuilds the
        /// skin.
        /// </summary>
        public void SelectHair(int code)
        {
            hairCode = code;

            DecideHair();

            Apply();
        }

        /// <summary>
        /// Mirrors SelectHair. The new colour is combined with the last stored hair style, so
        /// switching colour keeps the style.
        /// </summary>
        public void SelectHairColor(int code)
        {
            hairColorCode = code;
            DecideHair();

            Apply();
        }

        /// <summary>
        /// Both codes index the table directly. An out-of-range code throws here before Apply runs,
        /// although the code field has already taken the new value.
        /// </summary>
        void DecideHair()
        {
            front_hairSprite = CharacterInfo.characterInfo.boyHair[hairCode].front_hair[hairColorCode];
        }

        /// <summary>
        /// No code is stored for the mouth; the sprite is taken straight from boysMouth and the
        /// skin is rebuilt.
        /// </summary>
        public void SelectMouth(int code)
        {
            mouthSprite = CharacterInfo.characterInfo.boysMouth[code];

            Apply();
        }

        /// <summary>
        /// Stores the code, resolves the sprite through DecideEyes and rebuilds the skin, the same
        /// pattern SelectHair uses.
        /// </summary>
        public void SelectEyes(int code)
        {
            eyesCode = code;

            DecideEyes();

            Apply();
        }

        /// <summary>
        /// Each of the seven top parts takes the outfit's sprite, or the shared nothing sprite when
        /// that entry is null. The fallback is needed because otherwise a part missing from the new
        /// outfit would keep showing the previous outfit's sprite. Sprite is a UnityEngine.Object,
        /// so a destroyed sprite also compares equal to null and falls back.
        /// </summary>
        public void SelectClothes_Top(int code)
        {
            clothes_topCode = code;
            if ((CharacterInfo.characterInfo.boyClothes_top[code].center != null))
            {
                body_centerSprite = CharacterInfo.characterInfo.boyClothes_top[code].center;
            }
            else
            {
                body_centerSprite = CharacterInfo.characterInfo.nothing;
            }
 
            if ((CharacterInfo.characterInfo.boyClothes_top[code].left_shoulder_sleeveless != null))
            {
                left_shoulderSprite = CharacterInfo.characterInfo.boyClothes_top[code].left_shoulder_sleeveless;
            }
            else
            {
                left_shoulderSprite = CharacterInfo.characterInfo.nothing;
            }
            if ((CharacterInfo.characterInfo.boyClothes_top[code].right_shoulder_sleeveless != null))
            {
                right_shoulderSprite = CharacterInfo.characterInfo.boyClothes_top[code].right_shoulder_sleeveless;
            }
            else
            {
                right_shoulderSprite = CharacterInfo.characterInfo.nothing;
            }

            if ((CharacterInfo.characterInfo.boyClothes_top[code].left_arm1 != null))
            {
                left_arm1Sprite =  CharacterInfo.characterInfo.boyClothes_top[code].left_arm1;
            }
            else
            {
                left_arm1Sprite = CharacterInfo.characterInfo.nothing;
            }
            if ((CharacterInfo.characterInfo.boyClothes_top[code].left_arm2 != null))
            {
                left_arm2Sprite =  CharacterInfo.characterInfo.boyClothes_top[code].left_arm2;
            }
            else
            {
                left_arm2Sprite = CharacterInfo.characterInfo.nothing;
            }

            if ((CharacterInfo.characterInfo.boyClothes_top[code].right_arm1 != null))
            {
                right_arm1Sprite =  CharacterInfo.characterInfo.boyClothes_top[code].right_arm1;
            }
            else
            {
                right_arm1Sprite = CharacterInfo.characterInfo.nothing;
            }
            if ((CharacterInfo.characterInfo.boyClothes_top[code].right_arm2 != null))
            {
                right_arm2Sprite =  CharacterInfo.characterInfo.boyClothes_top[code].right_arm2;
            }
            else
            {
                right_arm2Sprite = CharacterInfo.characterInfo.nothing;
            }
            Apply();
        }

        /// <summary>
        /// Handles the five pant parts with the same null-to-nothing fallback. The feet are not
        /// covered here; they belong to SelectClothes_Shoes.
        /// </summary>
        public void SelectClothes_Pants(int code)
        {
            clothes_pantsCode = code;
            if ((CharacterInfo.characterInfo.boyClothes_pants[code].center != null))
            {
                pants_centerSprite =  CharacterInfo.characterInfo.boyClothes_pants[code].center;
            }
            else
            {
                pants_centerSprite = CharacterInfo.characterInfo.nothing;
            }

            if ((CharacterInfo.characterInfo.boyClothes_pants[code].left_leg1 != null))
            {
                left_leg1Sprite =  CharacterInfo.characterInfo.boyClothes_pants[code].left_leg1;
            }
            else
            {
                left_leg1Sprite = CharacterInfo.characterInfo.nothing;
            }
            if ((CharacterInfo.characterInfo.boyClothes_pants[code].right_leg1 != null))
            {
                right_leg1Sprite =  CharacterInfo.characterInfo.boyClothes_pants[code].right_leg1;
            }
            else
            {
                right_leg1Sprite = CharacterInfo.characterInfo.nothing;
            }

            if ((CharacterInfo.characterInfo.boyClothes_pants[code].left_leg2 != null))
            {
                left_leg2Sprite =  CharacterInfo.characterInfo.boyClothes_pants[code].left_leg2;
            }
            else
            {
                left_leg2Sprite = CharacterInfo.characterInfo.nothing;
            }
            if ((CharacterInfo.characterInfo.boyClothes_pants[code].right_leg2 != null))
            {
                right_leg2Sprite =  CharacterInfo.characterInfo.boyClothes_pants[code].right_leg2;
            }
            else
            {
                right_leg2Sprite = CharacterInfo.characterInfo.nothing;
            }
            Apply();
        }

        /// <summary>
        /// Sets only the two foot sprites, with the same fallback. No code field is stored for
        /// shoes.
        /// </summary>
        public void SelectClothes_Shoes(int code)
        {
            if ((CharacterInfo.characterInfo.boyClothes_shoes[code].left_shoes != null))
            {
                left_footSprite =  CharacterInfo.characterInfo.boyClothes_shoes[code].left_shoes;
            }
            else
            {
                left_footSprite = CharacterInfo.characterInfo.nothing;
            }
            if ((CharacterInfo.characterInfo.boyClothes_shoes[code].right_shoes != null))
            {
                right_footSprite =  CharacterInfo.characterInfo.boyClothes_shoes[code].right_shoes;
            }
            else
            {
                right_footSprite = CharacterInfo.characterInfo.nothing;
            }
            Apply();
        }

        /// <summary>
        /// Indexes the eye colour list with the stored eyesCode, so a code outside its range throws
        /// before Apply runs.
        /// </summary>
        void DecideEyes()
        {
            eyesSprite = CharacterInfo.characterInfo.boyEyes.color[eyesCode];
        }

        /// <summary>
        /// Rebuilds the whole appearance from the current sprite fields on every call, even when
        /// only one part changed. Every Select method ends here, and Start calls it once.
        /// </summary>
        void Apply()
        {
            // This local hides the cached field; both refer to the SkeletonAnimation on this
            // GameObject.
            SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();
            Skeleton skeleton = skeletonAnimation.Skeleton;

            customSkin = customSkin ?? new Skin("custom skin");

            // Replace slot attachments by getting clones from the specified base skin.
            Skin baseSkin = skeleton.Data.FindSkin(templateAttachmentsSkin);

            // Front_hair


            {
            // Same pattern in every block. FindSlotIndex turns the slot name into an index, and
            // the template attachment is read from the base skin under that index and key.
            // GetRemappedClone copies it onto the sprite with sourceMaterial and premultiplied
            // alpha. Meshes are cloned as linked, so they keep the template's vertices and
            // weights, and bounding boxes are not cloned. The braces let each block reuse the same
            // local names.
            int targetSlotIndex = skeleton.FindSlotIndex(front_hairSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, front_hairKey);
            var newAttachment = sourceAttachment.GetRemappedClone(front_hairSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, front_hairKey, newAttachment);
            }
            // mouth
 
             {
            // The mouth follows the same clone-and-store path. The sprite may be any entry from
            // boysMouth.
            int targetSlotIndex = skeleton.FindSlotIndex(mouthSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, mouthKey);
            var newAttachment = sourceAttachment.GetRemappedClone(mouthSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, mouthKey, newAttachment);
            }

             // Eyes
          
            {
            // When the eye colour changes, only the sprite passed in here differs; the slot, key
            // and template mesh stay the same.
            int targetSlotIndex = skeleton.FindSlotIndex(eyesSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, eyesKey);
            var newAttachment = sourceAttachment.GetRemappedClone(eyesSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, eyesKey, newAttachment);
            }

            // Clothes_Top

   
            {
            // The nothing sprite goes through the same cloning path, so an empty clothing part
            // still gets an attachment that replaces the old one.
            int targetSlotIndex = skeleton.FindSlotIndex(body_centerSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, body_centerKey);
            var newAttachment = sourceAttachment.GetRemappedClone(body_centerSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, body_centerKey, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(left_shoulderSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, left_shoulderKey);
            var newAttachment = sourceAttachment.GetRemappedClone(left_shoulderSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, left_shoulderKey, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(right_shoulderSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, right_shoulderKey);
            var newAttachment = sourceAttachment.GetRemappedClone(right_shoulderSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, right_shoulderKey, newAttachment);
            }


            {
            int targetSlotIndex = skeleton.FindSlotIndex(left_arm1Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, left_arm1Key);
            var newAttachment = sourceAttachment.GetRemappedClone(left_arm1Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, left_arm1Key, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(left_arm2Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, left_arm2Key);
            var newAttachment = sourceAttachment.GetRemappedClone(left_arm2Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, left_arm2Key, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(right_arm1Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, right_arm1Key);
            var newAttachment = sourceAttachment.GetRemappedClone(right_arm1Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, right_arm1Key, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(right_arm2Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, right_arm2Key);
            var newAttachment = sourceAttachment.GetRemappedClone(right_arm2Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, right_arm2Key, newAttachment);
            }

            // Clothes_pants

            {
            // The pant and leg blocks read sprites set by SelectClothes_Pants and stored before
            // this call.
            int targetSlotIndex = skeleton.FindSlotIndex(pants_centerSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, pants_centerKey);
            var newAttachment = sourceAttachment.GetRemappedClone(pants_centerSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, pants_centerKey, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(left_leg1Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, left_leg1Key);
            var newAttachment = sourceAttachment.GetRemappedClone(left_leg1Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, left_leg1Key, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(left_leg2Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, left_leg2Key);
            var newAttachment = sourceAttachment.GetRemappedClone(left_leg2Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, left_leg2Key, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(right_leg1Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, right_leg1Key);
            var newAttachment = sourceAttachment.GetRemappedClone(right_leg1Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, right_leg1Key, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(right_leg2Slot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, right_leg2Key);
            var newAttachment = sourceAttachment.GetRemappedClone(right_leg2Sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, right_leg2Key, newAttachment);
            }

            // Clothes_Shoes
        
            {
            // These two foot blocks are the last parts written before the skin is set on the
            // skeleton.
            int targetSlotIndex = skeleton.FindSlotIndex(left_footSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, left_footKey);
            var newAttachment = sourceAttachment.GetRemappedClone(left_footSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, left_footKey, newAttachment);
            }

            {
            int targetSlotIndex = skeleton.FindSlotIndex(right_footSlot);
            var sourceAttachment = baseSkin.GetAttachment(targetSlotIndex, right_footKey);
            var newAttachment = sourceAttachment.GetRemappedClone(right_footSprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false);
            customSkin.SetAttachment(targetSlotIndex, right_footKey, newAttachment);
            }

            // A new combined skin is built on each call. The default skin is appended first and
            // the custom skin second, so the custom attachments take the slot and key entries of
            // the defaults they replace.
            if (repack)
            {
                Skin finalSkin = new Skin("repacked skin");
                finalSkin.Append(skeleton.Data.DefaultSkin);
                finalSkin.Append(customSkin);
                // Packs every region the combined skin uses into one new texture. It returns the
                // replacement skin and writes the new material and texture into the runtime
                // fields, so each call creates a fresh atlas.
                finalSkin = finalSkin.GetRepackedSkin("repacked skin", sourceMaterial, out runtimeMaterial, out runtimeAtlas);
                skeleton.SetSkin(finalSkin);
                // Called with true to rebuild its polygons from the newly set skin; without it,
                // the follower would keep using the attachments of the previous skin.
                if ((bbFollower != null))
                {
                    bbFollower.Initialize(true);
                }
            }
            else
            {
                // Without repack the skeleton gets only the custom skin. Slots that skin does not
                // cover fall back to the skeleton's default skin.
                skeleton.SetSkin(customSkin);
            }
            // A new skin does not by itself change attachments already shown in slots. Resetting
            // slots to the setup pose makes them resolve through the new skin. Update(0) then
            // reapplies the animation state without advancing time, so the change is visible in
            // the same frame.
            skeleton.SetSlotsToSetupPose();
            skeletonAnimation.Update(0);
            // Asks Unity to release assets no longer referenced. It is asynchronous and fairly
            // costly, and it runs on every Apply.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Replaces whatever is playing on track 0 with a looping clip. It requires Start to have
        /// run so that spineAnimationState is set.
        /// </summary>
        public void IdleAnimation()
        {
            spineAnimationState.SetAnimation(0, idleAnimationName, true);
        }

        /// <summary>
        /// Loops the dance clip on track 0, cutting off the current one.
        /// </summary>
        public void DanceAnimation()
        {
            spineAnimationState.SetAnimation(0, danceAnimationName, true);
        }
 
        /// <summary>
        /// Loops the hurray clip on track 0, cutting off the current one.
        /// </summary>
        public void HurrayAnimation()
        {
            spineAnimationState.SetAnimation(0, hurrayAnimationName, true);
        }

        /// <summary>
        /// Loops the waist clip on track 0, cutting off the current one.
        /// </summary>
        public void WaistAnimation()
        {
            spineAnimationState.SetAnimation(0, waistAnimationName, true);
        }
    }
}
