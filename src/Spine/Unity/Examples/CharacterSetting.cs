/*
 * Dresses a Spine character at runtime by putting chosen sprites on copies of template
 * attachments. The Select methods read the shared global CharacterInfo tables and store sprites in
 * the per-part Sprite fields. Apply then copies each slot's template attachment from
 * templateAttachmentsSkin with its sprite into customSkin and sets that skin on the skeleton,
 * optionally repacked with the default skin into one atlas. Awake caches the SkeletonAnimation and
 * Start caches its AnimationState, so the pose methods need Start to have run. Hair and eyes each
 * keep a style code and a color code, and their sprites are rebuilt from both whenever either one
 * changes.
 */
using UnityEngine;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using Spine;

namespace Spine.Unity.Examples
{
    /// <summary>
    /// The girl on a SkeletonAnimation, twin of CharacterSetting_Canvas: workers at machines, the
    /// counter and the sales spot, passing customers, and the dress-up view. The Select methods
    /// change only the chosen sprites; the caller calls Apply.
    /// </summary>
    public class CharacterSetting : MonoBehaviour
    {
        /// <summary>
        /// Animation names picked in the inspector from the skeleton data; each pose method below
        /// plays one of them.
        /// </summary>
        [SpineAnimation]
        public string idleAnimationName;
        [SpineAnimation]
        public string cryingAnimationName;
        [SpineAnimation]
        public string danceAnimationName;
        [SpineAnimation]
        public string hurrayAnimationName;
        [SpineAnimation]
        public string mouthAnimationName;
        [SpineAnimation]
        public string runAnimationName;
        [SpineAnimation]
        public string waistAnimationName;
        [SpineAnimation]
        public string sleepAnimationName;

        /// <summary>
        /// Hair style and color are stored separately so SelectHair and SelectHairColor can each
        /// change one while keeping the other; both start at 0.
        /// </summary>
        private int hairCode;
        private int hairColorCode;
        /// <summary>
        /// The same split for eyes: DecideEyes uses eyesCode as the style index and eyesColorCode
        /// as the index into that style's color array.
        /// </summary>
        private int eyesCode;
        private int eyesColorCode;

        /// <summary>
        /// Each part is a triple: the sprite to show, the slot it goes in, and the attachment key
        /// in the template skin. Apply passes the three to SetPart together, so a new part needs
        /// all three fields plus its own SetPart call.
        /// </summary>
        [HeaderAttribute("Visor")]
        public Sprite eyesSprite;
        [SpineSlot] public string eyesSlot;
        [SpineAttachment(slotField: "eyesSlot", skinField: "baseSkinName")] public string eyesKey;

        public Sprite mouthSprite;
        [SpineSlot] public string mouthSlot;
        [SpineAttachment(slotField: "mouthSlot", skinField: "baseSkinName")] public string mouthKey;

        [HeaderAttribute("Hair")]
        public Sprite front_hairSprite;
        [SpineSlot] public string front_hairSlot;
        [SpineAttachment(slotField: "front_hairSlot", skinField: "baseSkinName")] public string front_hairKey;

        public Sprite back_hairSprite;
        [SpineSlot] public string back_hairSlot;
        [SpineAttachment(slotField: "back_hairSlot", skinField: "baseSkinName")] public string back_hairKey;

        [HeaderAttribute("Top")]
        public Sprite body_centerSprite;
        [SpineSlot] public string body_centerSlot;
        [SpineAttachment(slotField: "body_centerSlot", skinField: "baseSkinName")] public string body_centerKey;

        public Sprite left_shoulderSprite;
        [SpineSlot] public string left_shoulderSlot;
        [SpineAttachment(slotField: "left_shoulderSlot", skinField: "baseSkinName")] public string left_shoulderKey;

        public Sprite right_shoulderSprite;
        [SpineSlot] public string right_shoulderSlot;
        [SpineAttachment(slotField: "right_shoulderSlot", skinField: "baseSkinName")] public string right_shoulderKey;

        public Sprite left_arm1Sprite;
        [SpineSlot] public string left_arm1Slot;
        [SpineAttachment(slotField: "left_arm1Slot", skinField: "baseSkinName")] public string left_arm1Key;

        public Sprite left_arm2Sprite;
        [SpineSlot] public string left_arm2Slot;
        [SpineAttachment(slotField: "left_arm2Slot", skinField: "baseSkinName")] public string left_arm2Key;

        public Sprite right_arm1Sprite;
        [SpineSlot] public string right_arm1Slot;
        [SpineAttachment(slotField: "right_arm1Slot", skinField: "baseSkinName")] public string right_arm1Key;

        public Sprite right_arm2Sprite;
        [SpineSlot] public string right_arm2Slot;
        [SpineAttachment(slotField: "right_arm2Slot", skinField: "baseSkinName")] public string right_arm2Key;

        [HeaderAttribute("Pants")]
        public Sprite pants_centerSprite;
        [SpineSlot] public string pants_centerSlot;
        [SpineAttachment(slotField: "pants_centerSlot", skinField: "baseSkinName")] public string pants_centerKey;

        public Sprite hip2Sprite;
        [SpineSlot] public string hip2Slot;
        [SpineAttachment(slotField: "hip2Slot", skinField: "baseSkinName")] public string hip2Key;

        public Sprite left_leg1Sprite;
        [SpineSlot] public string left_leg1Slot;
        [SpineAttachment(slotField: "left_leg1Slot", skinField: "baseSkinName")] public string left_leg1Key;

        public Sprite left_leg2Sprite;
        [SpineSlot] public string left_leg2Slot;
        [SpineAttachment(slotField: "left_leg2Slot", skinField: "baseSkinName")] public string left_leg2Key;

        public Sprite right_leg1Sprite;
        [SpineSlot] public string right_leg1Slot;
        [SpineAttachment(slotField: "right_leg1Slot", skinField: "baseSkinName")] public string right_leg1Key;

        public Sprite right_leg2Sprite;
        [SpineSlot] public string right_leg2Slot;
        [SpineAttachment(slotField: "right_leg2Slot", skinField: "baseSkinName")] public string right_leg2Key;

        [HeaderAttribute("Shoes")]
        public Sprite left_footSprite;
        [SpineSlot] public string left_footSlot;
        [SpineAttachment(slotField: "left_footSlot", skinField: "baseSkinName")] public string left_footKey;

        public Sprite right_footSprite;
        [SpineSlot] public string right_footSlot;
        [SpineAttachment(slotField: "right_footSlot", skinField: "baseSkinName")] public string right_footKey;

        /// <summary>
        /// Optional. It is initialized again only on the repack path, after the repacked skin has
        /// been set.
        /// </summary>
        public BoundingBoxFollower bbFollower;

        [HeaderAttribute("Do not assign")]
        public Texture2D runtimeAtlas;
        public Material runtimeMaterial;

        /// <summary>
        /// Created on the first Apply and reused afterwards; each Apply overwrites the same slot
        /// and key entries in it.
        /// </summary>
        Skin customSkin;
        /// <summary>
        /// Used both as the material for each remapped clone and as the source material when
        /// repacking.
        /// </summary>
        public Material sourceMaterial;
        SkeletonAnimation skeletonAnimation;
        public AnimationState spineAnimationState;
        /// <summary>
        /// Must name a skin in the skeleton data that has an attachment for every slot and key pair
        /// used by Apply, because SetPart reads each part's template from it.
        /// </summary>
        [SpineSkin]
        public string templateAttachmentsSkin = "base";
        [HeaderAttribute("Runtime Repack")]
        public bool repack = true;

        void Awake()
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }

        void Start()
        {
            spineAnimationState = skeletonAnimation.AnimationState;
            // Shows whatever sprites the fields hold at this point, whether set in the inspector
            // or by Select calls made before Start.
            Apply();
        }

        public void SelectHair(int code)
        {
            hairCode = code;
            DecideHair();
        }

        public void SelectHairColor(int code)
        {
            hairColorCode = code;
            DecideHair();
        }

        void DecideHair()
        {
            // A style without back hair shows the blank sprite there, so the last style's back
            // hair does not stay.
            Hair hair = global::CharacterInfo.characterInfo.hair[hairCode];
            // The color code indexes both arrays of the chosen style. For example, hairCode 2 with
            // hairColorCode 1 uses hair[2].back_hair[1] and hair[2].front_hair[1]. Because the
            // color code is kept when the style changes, every style's arrays need at least
            // hairColorCode + 1 entries.
            back_hairSprite = hair.back_hair.Length == 0 ? global::CharacterInfo.characterInfo.nothing : hair.back_hair[hairColorCode];
            front_hairSprite = hair.front_hair[hairColorCode];
        }

        public void SelectEyes(int code)
        {
            eyesCode = code;
            DecideEyes();
        }

        public void SelectEyesColor(int code)
        {
            eyesColorCode = code;
            DecideEyes();
        }

        void DecideEyes()
        {
            // Because eyesColorCode is kept when the style changes, the new style's color array
            // must be long enough for it.
            eyesSprite = global::CharacterInfo.characterInfo.eyes[eyesCode].color[eyesColorCode];
        }

        public void SelectMouth(int code)
        {
            // Mouths have no color code, so the code indexes the mouth table directly.
            mouthSprite = global::CharacterInfo.characterInfo.mouth[code];
        }

        /// <summary>
        /// isCustomer false: a worn catalogue cloth code + 1 (0 = nothing), mapped to the table as
        /// CharacterSetting_Canvas maps it; true: a passing customer's random look, used as the
        /// table index itself. The same holds for pants and shoes.
        /// </summary>
        public void SelectClothes_Top(int code, bool isCustomer)
        {
            Clothes_Top top = global::CharacterInfo.characterInfo.clothes_top[isCustomer ? code : CharacterSetting_Canvas.ReturnTopCode(code)];
            // OrNothing turns a part the top lacks into the blank sprite. For example, a top with
            // no arm sprites sets all four arm fields to blank, so the previous top's sleeves do
            // not stay.
            body_centerSprite = OrNothing(top.center);
            left_shoulderSprite = OrNothing(top.left_shoulder_sleeveless);
            right_shoulderSprite = OrNothing(top.right_shoulder_sleeveless);
            left_arm1Sprite = OrNothing(top.left_arm1);
            left_arm2Sprite = OrNothing(top.left_arm2);
            right_arm1Sprite = OrNothing(top.right_arm1);
            right_arm2Sprite = OrNothing(top.right_arm2);
        }

        public void SelectClothes_Pants(int code, bool isCustomer)
        {
            Clothes_Pants pants = global::CharacterInfo.characterInfo.clothes_pants[isCustomer ? code : CharacterSetting_Canvas.Return_PantsCode(code)];
            pants_centerSprite = OrNothing(pants.center);
            hip2Sprite = OrNothing(pants.hip2);
            left_leg1Sprite = OrNothing(pants.left_leg1);
            left_leg2Sprite = OrNothing(pants.left_leg2);
            right_leg1Sprite = OrNothing(pants.right_leg1);
            right_leg2Sprite = OrNothing(pants.right_leg2);
        }

        public void SelectClothes_Shoes(int code, bool isCustomer)
        {
            Clothes_Shoes shoes = global::CharacterInfo.characterInfo.clothes_shoes[isCustomer ? code : CharacterSetting_Canvas.Return_ShoesCode(code)];
            left_footSprite = OrNothing(shoes.left_shoes);
            right_footSprite = OrNothing(shoes.right_shoes);
        }

        Sprite OrNothing(Sprite sprite)
        {
            // Every Sprite field set through the clothes methods is therefore non-null when Apply
            // passes it to SetPart.
            return sprite != null ? sprite : global::CharacterInfo.characterInfo.nothing;
        }

        /// <summary>
        /// Clones each part's template attachment with its chosen sprite into the one reused custom
        /// skin, then sets that skin (repacked over the default skin when repack is on).
        /// </summary>
        public void Apply()
        {
            SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();
            Skeleton skeleton = skeletonAnimation.Skeleton;
            // The skin is reused, so repeated Apply calls replace its entries instead of building
            // a new skin each time.
            customSkin = customSkin ?? new Skin("custom skin");
            // FindSkin looks the skin up by name, so templateAttachmentsSkin has to match a skin
            // name in the skeleton data.
            Skin template = skeleton.Data.FindSkin(templateAttachmentsSkin);

            SetPart(skeleton, template, front_hairSlot, front_hairKey, front_hairSprite);
            SetPart(skeleton, template, back_hairSlot, back_hairKey, back_hairSprite);
            SetPart(skeleton, template, eyesSlot, eyesKey, eyesSprite);
            SetPart(skeleton, template, mouthSlot, mouthKey, mouthSprite);
            SetPart(skeleton, template, body_centerSlot, body_centerKey, body_centerSprite);
            SetPart(skeleton, template, left_shoulderSlot, left_shoulderKey, left_shoulderSprite);
            SetPart(skeleton, template, right_shoulderSlot, right_shoulderKey, right_shoulderSprite);
            SetPart(skeleton, template, left_arm1Slot, left_arm1Key, left_arm1Sprite);
            SetPart(skeleton, template, left_arm2Slot, left_arm2Key, left_arm2Sprite);
            SetPart(skeleton, template, right_arm1Slot, right_arm1Key, right_arm1Sprite);
            SetPart(skeleton, template, right_arm2Slot, right_arm2Key, right_arm2Sprite);
            SetPart(skeleton, template, pants_centerSlot, pants_centerKey, pants_centerSprite);
            SetPart(skeleton, template, hip2Slot, hip2Key, hip2Sprite);
            SetPart(skeleton, template, left_leg1Slot, left_leg1Key, left_leg1Sprite);
            SetPart(skeleton, template, left_leg2Slot, left_leg2Key, left_leg2Sprite);
            SetPart(skeleton, template, right_leg1Slot, right_leg1Key, right_leg1Sprite);
            SetPart(skeleton, template, right_leg2Slot, right_leg2Key, right_leg2Sprite);
            SetPart(skeleton, template, left_footSlot, left_footKey, left_footSprite);
            SetPart(skeleton, template, right_footSlot, right_footKey, right_footSprite);

            if (repack)
            {
                Skin repackedSkin = new Skin("repacked skin");
                // The default skin goes in first and the custom attachments after it, so the
                // repacked skin and its atlas also hold the default skin's attachments.
                repackedSkin.Append(skeleton.Data.DefaultSkin);
                repackedSkin.Append(customSkin);
                // Packs the textures of all attachments into one new texture and material,
                // returned through runtimeAtlas and runtimeMaterial, and returns a new skin that
                // uses them. A new repacked skin is built on every Apply.
                repackedSkin = repackedSkin.GetRepackedSkin("repacked skin", sourceMaterial, out runtimeMaterial, out runtimeAtlas);
                skeleton.SetSkin(repackedSkin);
                if (bbFollower != null)
                {
                    bbFollower.Initialize(true);
                }
            }
            else
            {
                // Without repacking, each remapped attachment keeps drawing from its own sprite's
                // texture.
                skeleton.SetSkin(customSkin);
            }
            // Resets the slots so they show the new skin's attachments right away and do not keep
            // those of the previous skin.
            skeleton.SetSlotsToSetupPose();
            // A zero-time update applies the current pose to the new attachments without moving
            // the animation forward, so the change shows before the next frame's update.
            skeletonAnimation.Update(0);
            // Unloads assets that nothing references any more, such as atlases and materials from
            // earlier repacks.
            Resources.UnloadUnusedAssets();
        }

        void SetPart(Skeleton skeleton, Skin template, string slot, string key, Sprite sprite)
        {
            // The slot name is turned into the index the skins use.
            int slotIndex = skeleton.FindSlotIndex(slot);
            // Reads the template attachment stored under this slot index and key. The clone made
            // next is stored under the same pair, so it takes that attachment's place in the
            // custom skin.
            Attachment attachment = template.GetAttachment(slotIndex, key);
            // The clone uses the given sprite's region and sourceMaterial, treats the sprite as
            // premultiplied alpha, links cloned meshes to their source meshes, and does not clone
            // bounding boxes.
            customSkin.SetAttachment(slotIndex, key, attachment.GetRemappedClone(sprite, sourceMaterial, premultiplyAlpha: true, cloneMeshesAsLinked: true, cloneBoundingBoxes: false));
        }

        /// <summary>
        /// Track 0, looping: each pose replaces the one playing until another is picked.
        /// </summary>
        public void IdleAnimation()
        {
            spineAnimationState.SetAnimation(0, idleAnimationName, true);
        }
        public void CryingAnimation()
        {
            spineAnimationState.SetAnimation(0, cryingAnimationName, true);
        }
        public void DanceAnimation()
        {
            spineAnimationState.SetAnimation(0, danceAnimationName, true);
        }
        public void HurrayAnimation()
        {
            spineAnimationState.SetAnimation(0, hurrayAnimationName, true);
        }
        public void MouthAnimation()
        {
            spineAnimationState.SetAnimation(0, mouthAnimationName, true);
        }
        public void RunAnimation()
        {
            spineAnimationState.SetAnimation(0, runAnimationName, true);
        }
        public void WaistAnimation()
        {
            spineAnimationState.SetAnimation(0, waistAnimationName, true);
        }
        public void SleepAnimation()
        {
            spineAnimationState.SetAnimation(0, sleepAnimationName, true);
        }
    }
}
