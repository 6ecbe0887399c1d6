/*
 * Builds a customised look for a Spine character shown through a SkeletonGraphic UI component, and
 * plays its looping animations. Public Select methods take codes from the UI, map them to indices
 * into the shared global::CharacterInfo.characterInfo tables, and store the chosen sprites in
 * per-part fields. Where a part is null, they substitute that table's nothing sprite. Apply then
 * clones each template attachment onto its part's sprite into one custom skin, optionally repacks
 * it with the default skin into a single runtime atlas, and sets the result on the skeleton.
 * Select calls only change fields, so Apply must run after them before the character changes;
 * Start runs Apply once.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using AnimationState = Spine.AnimationState;

namespace Spine.Unity.Examples {
	/// <summary>
	/// Expects a SkeletonGraphic on the same GameObject; OnValidate, Awake and Apply each fetch it
	/// with GetComponent.
	/// </summary>
	public class CharacterSetting_Canvas : MonoBehaviour {

		//Animation
		[SpineAnimation]
		public string runAnimationName;
        /// <summary>
        /// Each animation name here is played on track 0 by its matching method at the end of the
        /// class.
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

        public string sleepAnimationName;
        [SpineAnimation]

        public string waistAnimationName;
        /// <summary>
        /// Index into characterInfo.hair; hairColorCode picks the entry inside that hair's
        /// front_hair and back_hair arrays. Both start at 0.
        /// </summary>
        int hairCode;
        int hairColorCode;
        
        /// <summary>
        /// Index into characterInfo.eyes and into that entry's color array; both start at 0.
        /// </summary>
        int eyesCode;
        int eyesColorCode;

		/// <summary>
		/// Holds the mapped table index returned by ReturnTopCode, not the raw UI code;
		/// clothes_pantsCode below likewise holds Return_PantsCode's result.
		/// </summary>
		int clothes_topCode;
		int clothes_pantsCode;
		int clothes_shoesCode;

		/// <summary>
		/// Passed to every GetRemappedClone call and to GetRepackedSkin; OnValidate fills it from
		/// the skeleton's atlas when left empty.
		/// </summary>
		public Material sourceMaterial;
		/// <summary>
		/// Apply replaces the back hair attachment only while this is true; it starts true, and
		/// DecideHair sets it true again whenever the chosen hair has back-hair sprites.
		/// </summary>
		bool backHair = true;

		//얼굴
		[Header("Visor")]
		public Sprite eyesSprite;
		/// <summary>
		/// Each body part below is a triple of sprite, slot name and attachment key within that
		/// slot. Apply reads the template attachment by slot index plus key and stores its clone
		/// under the same pair in the custom skin.
		/// </summary>
		[SpineSlot] public string eyesSlot;
        [SpineAttachment(slotField: "eyesSlot", skinField: "baseSkinName")] public string eyesKey;

        //머리
        [Header ("Front_hair")]
		public Sprite front_hairSprite;
		[SpineSlot] public string front_hairSlot;
		[SpineAttachment(slotField: "front_hairSlot", skinField: "baseSkinName")] public string front_hairKey;

		[Header ("Back_hair")]
		public Sprite back_hairSprite;
		[SpineSlot] public string back_hairSlot;
		[SpineAttachment(slotField: "back_hairSlot", skinField: "baseSkinName")] public string back_hairKey;

		//상체
		[Header ("Top")]
		public Sprite body_centerSprite;
		[SpineSlot] public string body_centerSlot;
        [SpineAttachment(slotField: "body_centerSlot", skinField: "baseSkinName")] public string body_centerKey;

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
        
        public Sprite left_shoulderSprite;
		[SpineSlot] public string left_shoulderSlot;
        [SpineAttachment(slotField: "left_shoulderSlot", skinField: "baseSkinName")] public string left_shoulderKey;

        public Sprite right_shoulderSprite;
		[SpineSlot] public string right_shoulderSlot;
        [SpineAttachment(slotField: "right_shoulderSlot", skinField: "baseSkinName")] public string right_shoulderKey;

        //하체
        [Header ("Pants")]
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

        //신발
        public Sprite left_footSprite;
        [SpineSlot] public string left_footSlot;
        [SpineAttachment(slotField: "left_footSlot", skinField: "baseSkinName")] public string left_footKey;

        public Sprite right_footSprite;
        [SpineSlot] public string right_footSlot;
        [SpineAttachment(slotField: "right_footSlot", skinField: "baseSkinName")] public string right_footKey;
        /// <summary>
        /// Optional; when assigned, Apply re-initialises it after a repacked skin has been set.
        /// </summary>
        public BoundingBoxFollower bbFollower;

		/// <summary>
		/// Both fields are outputs of GetRepackedSkin, written by Apply when repack is on; Apply
		/// also pushes runtimeAtlas to OverrideTexture.
		/// </summary>
		[HeaderAttribute("Do not assign")]
		public Texture2D runtimeAtlas;
		public Material runtimeMaterial;
		/// <summary>
		/// Created on the first Apply and reused afterwards, so later Apply calls overwrite the
		/// same slot and key entries instead of starting a fresh skin.
		/// </summary>
		Skin customSkin;

		/// <summary>
		/// Apply reads every template attachment from the skin found under this name in the
		/// skeleton data.
		/// </summary>
		[SpineSkin()]
		public string templateAttachmentsSkin = "base";

        
		SkeletonGraphic skeletonAnimation;
        /// <summary>
        /// Taken from the SkeletonGraphic in Start; the animation methods use it, so they need
        /// Start to have run first.
        /// </summary>
        public AnimationState spineAnimationState;

        /// <summary>
        /// When true, Apply merges the default and custom skins into one packed atlas; when false
        /// it sets the custom skin directly.
        /// </summary>
        [Header("Runtime Repack")]
		public bool repack = true;

		/// <summary>
		/// Editor-time helper: if no source material is assigned, it takes the first material of
		/// the first atlas asset.
		/// </summary>
		void OnValidate() {
			if (sourceMaterial == null) {
				
                skeletonAnimation = GetComponent<SkeletonGraphic>();
				// Indexing [0] twice means the SkeletonDataAsset must have at least one atlas
				// asset with at least one material, or this throws.
				if (skeletonAnimation != null)
					sourceMaterial = skeletonAnimation.SkeletonDataAsset.atlasAssets[0].materials[0];
			}
		}

		/// <summary>
		/// Awake runs before Start, so the component is cached by the time Start reads its
		/// AnimationState.
		/// </summary>
		void Awake () {
			skeletonAnimation = GetComponent<SkeletonGraphic>();
		}

		/// <summary>
		/// Builds the initial skin from whatever sprites are assigned in the inspector.
		/// </summary>
		void Start () {
			spineAnimationState = skeletonAnimation.AnimationState;
			Apply();
		}

		/// <summary>
		/// Stores the hair index and recomputes both hair sprites with the current colour; the
		/// skeleton itself changes only on the next Apply.
		/// </summary>
		public void SelectHair(int code)  // Hair
        {
			hairCode = code;
			DecideHair();
		}
		//색상
		public void SelectHairColor(int code) 
		{
			// SelectHair and SelectHairColor can be called in either order, since DecideHair
			// always reads both current codes.
			hairColorCode = code;
			DecideHair();
		}
		/// <summary>
		/// Reads hair[hairCode]. A hair whose back_hair array is empty gets the nothing sprite for
		/// the back; otherwise it gets back_hair[hairColorCode]. front_hair is always indexed by
		/// hairColorCode, so the colour index must be in range for the selected hair's front_hair
		/// array, or an IndexOutOfRangeException is thrown.
		/// </summary>
		void DecideHair() 
		{
			if (global::CharacterInfo.characterInfo.hair[hairCode].back_hair.Length == 0) 
			{
				back_hairSprite = global::CharacterInfo.characterInfo.nothing;
			} 
			else
			{
				backHair = true;
				back_hairSprite = global::CharacterInfo.characterInfo.hair[hairCode].back_hair[hairColorCode];
			}
			front_hairSprite = global::CharacterInfo.characterInfo.hair[hairCode].front_hair[hairColorCode];

			
		}

		/// <summary>
		/// As with hair, each eye setter stores one code and recomputes the sprite from both
		/// current eye codes.
		/// </summary>
		public void SelectEyesColor(int code)
		{
			eyesColorCode = code;
			DecideEyes();
		}

		public void SelectEyes(int code)
		{
			eyesCode = code;
			DecideEyes();
		}

        /// <summary>
        /// Maps the UI code to a clothes_top index (for example, code 10 gives 3), then sets six
        /// sprites. Any part that is null in that entry falls back to the nothing sprite, so Apply
        /// does not keep showing a piece from the previously chosen top.
        /// </summary>
        public void SelectClothes_Top(int _code) 
		{
			int a = ReturnTopCode(_code);
			if (_code >= 77) 
			{
				ReturnTopCode(_code - 1);
			}


			clothes_topCode = a;
			if (global::CharacterInfo.characterInfo.clothes_top[a].center != null)
			{
				body_centerSprite = global::CharacterInfo.characterInfo.clothes_top[a].center;
			}
			else
			{
				body_centerSprite = global::CharacterInfo.characterInfo.nothing;
			}


			//어깨 옷 
			//왼쪽
			if (global::CharacterInfo.characterInfo.clothes_top[a].left_shoulder_sleeveless != null) 
			{
				left_shoulderSprite = global::CharacterInfo.characterInfo.clothes_top[a].left_shoulder_sleeveless;
			}
			else 
			{
				left_shoulderSprite = global::CharacterInfo.characterInfo.nothing;
			}

			//오른쪽
			if (global::CharacterInfo.characterInfo.clothes_top[a].right_shoulder_sleeveless != null)
			{
				right_shoulderSprite = global::CharacterInfo.characterInfo.clothes_top[a].right_shoulder_sleeveless;
			}
			else
			{
				right_shoulderSprite = global::CharacterInfo.characterInfo.nothing;
			}

			//팔부분
			//전방
			if (global::CharacterInfo.characterInfo.clothes_top[a].left_arm1 != null)
			{
				left_arm1Sprite = global::CharacterInfo.characterInfo.clothes_top[a].left_arm1;
			}
			else
			{
				left_arm1Sprite = global::CharacterInfo.characterInfo.nothing;
			}
			if (global::CharacterInfo.characterInfo.clothes_top[a].left_arm2 != null)
			{
				left_arm2Sprite = global::CharacterInfo.characterInfo.clothes_top[a].left_arm2;
			}
			else
			{
				left_arm2Sprite = global::CharacterInfo.characterInfo.nothing;
			}

			//후방
			if (global::CharacterInfo.characterInfo.clothes_top[a].right_arm1 != null)
			{
				right_arm1Sprite = global::CharacterInfo.characterInfo.clothes_top[a].right_arm1;
			}
			else
			{
				right_arm1Sprite = global::CharacterInfo.characterInfo.nothing;
			}
			if (global::CharacterInfo.characterInfo.clothes_top[a].right_arm2 != null)
			{
				right_arm2Sprite = global::CharacterInfo.characterInfo.clothes_top[a].right_arm2;
			}
			else
			{
				right_arm2Sprite = global::CharacterInfo.characterInfo.nothing;
			}
        }

		/// <summary>
		/// Translates a sparse UI code into a dense clothes_top index. Codes 0 and 1 pass through
		/// unchanged, and the listed codes 5, 10, …, 83 map in order to 2 through 24. Any other
		/// code, negatives included, yields 0. For example, 77 gives 21 and 78 gives 0.
		/// </summary>
		public static int ReturnTopCode (int _code) 
		{
			int a = 0;
			if (0 <= _code && _code < 2)
			{
				a = _code;
			}
            else if (_code == 5)
			{
				a = 2;
			}
            else if (_code == 10)
			{
				a = 3;
			}
			else if (_code == 14)
			{
				a = 4;
			}
			else if (_code == 16)
			{
				a = 5;
			}
			else if (_code == 20)
			{
				a = 6;
			}
			else if (_code == 25)
			{
				a = 7;
			}
			else if (_code == 29)
			{
				a = 8;
			}
			else if (_code == 31)
			{
				a = 9;
			}
			else if (_code == 34)
			{
				a = 10;
			}
			else if (_code == 40)
			{
				a = 11;
			}
			else if (_code == 44)
			{
				a = 12;
			}
			else if (_code == 46)
			{
				a = 13;
			}
			else if (_code == 50)
			{
				a = 14;
			}
			else if (_code == 55)
			{
				a = 15;
			}
			else if (_code == 59)
			{
				a = 16;
			}
			else if (_code == 61)
			{
				a = 17;
			}
			else if (_code == 65)
			{
				a = 18;
			}
			else if (_code == 70)
			{
				a = 19;
			}
			else if (_code == 74)
			{
				a = 20;
			}
			else if (_code == 77)
			{
				a = 21;
			}
			else if (_code == 79)
			{
				a = 22;
			}
			else if (_code == 81)
			{
				a = 23;
			}
			else if (_code == 83)
			{
				a = 24;
			}
			return a;
		}

		/// <summary>
		/// Same scheme as the top: maps the code through Return_PantsCode, then sets the six pants
		/// sprites, using nothing for each part that is null in the chosen entry.
		/// </summary>
		public void SelectClothes_Pants(int _code) 
		{
			int a = Return_PantsCode(_code);
			if (_code >= 77) 
			{
				Return_PantsCode(_code - 1);
			}
			clothes_pantsCode = a;

			//center
			if (global::CharacterInfo.characterInfo.clothes_pants[a].center != null)
			{
				pants_centerSprite = global::CharacterInfo.characterInfo.clothes_pants[a].center;
			}
			else
			{
				pants_centerSprite = global::CharacterInfo.characterInfo.nothing;
			}

			//hip2
			if (global::CharacterInfo.characterInfo.clothes_pants[a].hip2 != null)
			{
				hip2Sprite = global::CharacterInfo.characterInfo.clothes_pants[a].hip2;
			}
			else
			{
				hip2Sprite = global::CharacterInfo.characterInfo.nothing;
			}

			//left leg1
			if (global::CharacterInfo.characterInfo.clothes_pants[a].left_leg1 != null)
			{
				left_leg1Sprite = global::CharacterInfo.characterInfo.clothes_pants[a].left_leg1;
			}
			else
			{
				left_leg1Sprite = global::CharacterInfo.characterInfo.nothing;
			}

			//right leg1
			if (global::CharacterInfo.characterInfo.clothes_pants[a].right_leg1 != null)
			{
				right_leg1Sprite = global::CharacterInfo.characterInfo.clothes_pants[a].right_leg1;
			}
			else
			{
				right_leg1Sprite = global::CharacterInfo.characterInfo.nothing;
			}

			//left leg2
			if (global::CharacterInfo.characterInfo.clothes_pants[a].left_leg2 != null)
			{
				left_leg2Sprite = global::CharacterInfo.characterInfo.clothes_pants[a].left_leg2;
			}
			else
			{
				left_leg2Sprite = global::CharacterInfo.characterInfo.nothing;
			}


			//right leg2
			if (global::CharacterInfo.characterInfo.clothes_pants[a].right_leg2 != null)
			{
				right_leg2Sprite = global::CharacterInfo.characterInfo.clothes_pants[a].right_leg2;
			}
			else
			{
				right_leg2Sprite = global::CharacterInfo.characterInfo.nothing;
			}
		}
		/// <summary>
		/// Code 2 gives 1, and each following listed code (7, 8, 13, …, 84) gives the next index,
		/// up to 23. Every other code, 0 included, yields index 0. For example, 53 gives 16.
		/// </summary>
		public static int Return_PantsCode (int _code) 
		{
			int a = 0;
			if (0 <= _code && _code == 2)
			{
				a = 1;
			}
			else if (_code == 7)
			{
				a = 2;
			}
			else if (_code == 8)
			{
				a = 3;
			}
			else if (_code == 13)
			{
				a = 4;
			}
			else if (_code == 17)
			{
				a = 5;
			}
			else if (_code == 22)
			{
				a = 6;
			}
			else if (_code == 23)
			{
				a = 7;
			}
			else if (_code == 28)
			{
				a = 8;
			}
			else if (_code == 31)
			{
				a = 9;
			}
			else if (_code == 35)
			{
				a = 10;
			}
			else if (_code == 37)
			{
				a = 11;
			}
			else if (_code == 38)
			{
				a = 12;
			}
			else if (_code == 43)
			{
				a = 13;
			}
			else if (_code == 47)
			{
				a = 14;
			}
			else if (_code == 52)
			{
				a = 15;
			}
			else if (_code == 53)
			{
				a = 16;
			}
			else if (_code == 58)
			{
				a = 17;
			}
			else if (_code == 62)
			{
				a = 18;
			}
			else if (_code == 68)
			{
				a = 19;
			}
			else if (_code == 78)
			{
				a = 20;
			}
			else if (_code == 80)
			{
				a = 21;
			}
			else if (_code == 82)
			{
				a = 22;
			}
			else if (_code == 84)
			{
				a = 23;
			}
			return a;
		}
		/// <summary>
		/// Sets both foot sprites from clothes_shoes[Return_ShoesCode(code)], using the nothing
		/// sprite for a side that is null.
		/// </summary>
		public void SelectClothes_Shoes(int _code) {
			int a = Return_ShoesCode(_code);
			if (_code >= 77) {
				Return_ShoesCode(_code - 1);
			}

			//left_shoes
			if (global::CharacterInfo.characterInfo.clothes_shoes[a].left_shoes != null)
			{
				left_footSprite = global::CharacterInfo.characterInfo.clothes_shoes[a].left_shoes;
			}
			else
			{
				left_footSprite = global::CharacterInfo.characterInfo.nothing;
			}

			//right_shoes
			if (global::CharacterInfo.characterInfo.clothes_shoes[a].right_shoes != null)
			{
				right_footSprite = global::CharacterInfo.characterInfo.clothes_shoes[a].right_shoes;
			}
			else
			{
				right_footSprite = global::CharacterInfo.characterInfo.nothing;
			}
		}

		/// <summary>
		/// Codes 4, 11, 19, 26, 41, 49, 56, 64, 71, 73 and 76 map in order to 1 through 11; any
		/// other code maps to 0. For example, 41 gives 5.
		/// </summary>
		public static int Return_ShoesCode (int _code) {
			int a = 0;
			if (_code == 4)
			{
				a = 1;
			}
			else if (_code == 11)
			{
				a = 2;
			}
			else if (_code == 19)
			{
				a = 3;
			}
			else if (_code == 26)
			{
				a = 4;
			}
			else if (_code == 41)
			{
				a = 5;
			}
			else if (_code == 49)
			{
				a = 6;
			}
			else if (_code == 56)
			{
				a = 7;
			}
			else if (_code == 64)
			{
				a = 8;
			}
			else if (_code == 71)
			{
				a = 9;
			}
			else if (_code == 73)
			{
				a = 10;
			}
			else if (_code == 76)
			{
				a = 11;
			}
			return a;
		}

		/// <summary>
		/// Both eyesCode and eyesColorCode must be in range for their arrays, or an
		/// IndexOutOfRangeException is thrown.
		/// </summary>
		void DecideEyes() 
		{
			eyesSprite = global::CharacterInfo.characterInfo.eyes[eyesCode].color[eyesColorCode];
		}


        /// <summary>
        /// Rebuilds the skin from the current sprite fields. Call it after any Select method for
        /// the change to become visible.
        /// </summary>
        public void Apply () 
		{
			SkeletonGraphic skeletonGraphic = GetComponent<SkeletonGraphic>();
			Skeleton skeleton = skeletonGraphic.Skeleton;
			// Keeps the existing custom skin across calls, so entries from earlier Apply runs stay
			// unless overwritten below.
			customSkin = customSkin ?? new Skin("custom skin");
            Skin template = skeleton.Data.FindSkin(templateAttachmentsSkin);
            //templateAttachmentsSkin에서 base skin 로드하기

            
			//Head
			//Hair
			int fh = skeleton.FindSlotIndex(front_hairSlot);
			// Pattern repeated for every part: find the slot index, read the template attachment
			// at that slot and key, clone it remapped onto the part's sprite with sourceMaterial,
			// and store the clone in customSkin under the same slot and key.
			Attachment fha = template.GetAttachment(fh, front_hairKey);
			Attachment fha0 = fha.GetRemappedClone(front_hairSprite, sourceMaterial);
			customSkin.SetAttachment(fh, front_hairKey, fha0);


            //Eyes 
            int e = skeleton.FindSlotIndex(eyesSlot);
			Attachment ea = template.GetAttachment(e, eyesKey);
			Attachment ea0 = ea.GetRemappedClone(eyesSprite, sourceMaterial);
			customSkin.SetAttachment(e, eyesKey, ea0);

			//Body
			//Top
			int e1 = skeleton.FindSlotIndex(body_centerSlot);
			// Upper body parts use the sprites set by SelectClothes_Top, which may be the nothing
			// sprite.
			Attachment e1a = template.GetAttachment(e1, body_centerKey);
			Attachment e1a0 = e1a.GetRemappedClone(body_centerSprite, sourceMaterial);
			customSkin.SetAttachment(e1, body_centerKey, e1a0);

			//전신 왼쪽 어깨부분
			int e1_2 = skeleton.FindSlotIndex(left_shoulderSlot);
			Attachment e1_2a = template.GetAttachment(e1_2, left_shoulderKey);
			Attachment e1_2a0 = e1_2a.GetRemappedClone(left_shoulderSprite, sourceMaterial);
			customSkin.SetAttachment(e1_2, left_shoulderKey, e1_2a0);

			//전신 오른쪽 어깨부분
			int e1_3 = skeleton.FindSlotIndex(right_shoulderSlot);
			Attachment e1_3a = template.GetAttachment(e1_3, right_shoulderKey);
			Attachment e1_3a0 = e1_3a.GetRemappedClone(right_shoulderSprite, sourceMaterial);
			customSkin.SetAttachment(e1_3, right_shoulderKey, e1_3a0);

			//전신 left_arm1
			int e2 = skeleton.FindSlotIndex(left_arm1Slot);
			Attachment e2a = template.GetAttachment(e2, left_arm1Key);
			Attachment e2a0 = e2a.GetRemappedClone(left_arm1Sprite, sourceMaterial);
			customSkin.SetAttachment(e2, left_arm1Key, e2a0);

			//전신 left_arm2
			int e3 = skeleton.FindSlotIndex(left_arm2Slot);
			Attachment e3a = template.GetAttachment(e3, left_arm2Key);
			Attachment e3a0 = e3a.GetRemappedClone(left_arm2Sprite, sourceMaterial);
			customSkin.SetAttachment(e3, left_arm2Key, e3a0);

			//전신 right_arm1
			int e4 = skeleton.FindSlotIndex(right_arm1Slot);
			Attachment e4a = template.GetAttachment(e4, right_arm1Key);
			Attachment e4a0 = e4a.GetRemappedClone(right_arm1Sprite, sourceMaterial);
			customSkin.SetAttachment(e4, right_arm1Key, e4a0);

			//전신 right_arm2
			int e5 = skeleton.FindSlotIndex(right_arm2Slot);
			Attachment e5a = template.GetAttachment(e5, right_arm2Key);
			Attachment e5a0 = e5a.GetRemappedClone(right_arm2Sprite, sourceMaterial);
			customSkin.SetAttachment(e5, right_arm2Key, e5a0);

			//하체
			//center
			int e7 = skeleton.FindSlotIndex(pants_centerSlot);
			// Lower body parts use the sprites set by SelectClothes_Pants.
			Attachment e7a = template.GetAttachment(e7, pants_centerKey);
			Attachment e7a0 = e7a.GetRemappedClone(pants_centerSprite, sourceMaterial);
			customSkin.SetAttachment(e7, pants_centerKey, e7a0);

			//hip2
			int e8 = skeleton.FindSlotIndex(hip2Slot);
			Attachment e8a = template.GetAttachment(e8, hip2Key);
			Attachment e8a0 = e8a.GetRemappedClone(hip2Sprite, sourceMaterial);
			customSkin.SetAttachment(e8, hip2Key, e8a0);

			//left_leg1
			int e9 = skeleton.FindSlotIndex(left_leg1Slot);
			Attachment e9a = template.GetAttachment(e9, left_leg1Key);
			Attachment e9a0 = e9a.GetRemappedClone(left_leg1Sprite, sourceMaterial);
			customSkin.SetAttachment(e9, left_leg1Key, e9a0);

			//left_leg2
			int e10 = skeleton.FindSlotIndex(left_leg2Slot);
			Attachment e10a = template.GetAttachment(e10, left_leg2Key);
			Attachment e10a0 = e10a.GetRemappedClone(left_leg2Sprite, sourceMaterial);
			customSkin.SetAttachment(e10, left_leg2Key, e10a0);

			//right_leg1
			int e11 = skeleton.FindSlotIndex(right_leg1Slot);
			Attachment e11a = template.GetAttachment(e11, right_leg1Key);
			Attachment e11a0 = e11a.GetRemappedClone(right_leg1Sprite, sourceMaterial);
			customSkin.SetAttachment(e11, right_leg1Key, e11a0);

			//right_leg2
			int e12 = skeleton.FindSlotIndex(right_leg2Slot);
			Attachment e12a = template.GetAttachment(e12, right_leg2Key);
			Attachment e12a0 = e12a.GetRemappedClone(right_leg2Sprite, sourceMaterial);
			customSkin.SetAttachment(e12, right_leg2Key, e12a0);

			//left_foot
			int e13 = skeleton.FindSlotIndex(left_footSlot);
			// Feet use the sprites set by SelectClothes_Shoes.
			Attachment e13a = template.GetAttachment(e13, left_footKey);
			Attachment e13a0 = e13a.GetRemappedClone(left_footSprite, sourceMaterial);
			customSkin.SetAttachment(e13, left_footKey, e13a0);

			//right_foot
			int e14 = skeleton.FindSlotIndex(right_footSlot);
			Attachment e14a = template.GetAttachment(e14, right_footKey);
			Attachment e14a0 = e14a.GetRemappedClone(right_footSprite, sourceMaterial);
			customSkin.SetAttachment(e14, right_footKey, e14a0);


			//Back Hair
			if (backHair) 
			{
				// Skipped while backHair is false; in that case customSkin keeps whatever
				// back-hair clone an earlier Apply stored.
				int bh = skeleton.FindSlotIndex(back_hairSlot);
				Attachment bha = template.GetAttachment(bh, back_hairKey);
				Attachment bha0 = bha.GetRemappedClone(back_hairSprite, sourceMaterial);            
				customSkin.SetAttachment(bh, back_hairKey, bha0);
            }

			if (repack) {
                //커스텀 스킨을 새 스킨에 추가

				Skin repackedSkin = new Skin("repacked skin");
				// The default skin is appended first and customSkin second, so for any slot and
				// key both contain, the custom attachment overwrites the default one.
				repackedSkin.Append(skeleton.Data.DefaultSkin); //기본 스킨 넣기

				repackedSkin.Append(customSkin); //커스텀 스킨 넣기
				// Packs the combined skin's region textures into one new texture, returning a new
				// skin plus the generated material and atlas texture through the out fields.
				repackedSkin = repackedSkin.GetRepackedSkin("repacked skin", sourceMaterial, out runtimeMaterial, out runtimeAtlas);
				skeleton.SetSkin(repackedSkin);

				// Re-initialised after the skin swap so it is set up again against the newly set
				// skin.
				if (bbFollower != null) {
					bbFollower.Initialize(true);
				}
			} else {
				skeleton.SetSkin(customSkin);
			}

			// Resets slots to the setup pose so each slot shows the new skin's attachment right
			// away instead of the one it held before.
			skeleton.SetSlotsToSetupPose();
            skeletonGraphic.Update(0f);  // Immediately apply changes to active skeletonGraphic component.
            // When repack is false, runtimeAtlas still holds the value from an earlier repacked
            // Apply, or whatever the field held before.
            skeletonGraphic.OverrideTexture = runtimeAtlas; // Overrides the Image Render texture to atlasTexture.
            // Releases assets that nothing references any more, which can include textures from
            // earlier repacks that the new skin replaced.
            Resources.UnloadUnusedAssets(); 
		}


        /// <summary>
        /// Each animation method replaces whatever is playing on track 0 with a looping animation;
        /// all need spineAnimationState, which is set in Start.
        /// </summary>
        public void IdleAnimation()
        {
            spineAnimationState.SetAnimation(0, idleAnimationName, true);
        }
        public void DanceAnimation()
        {
            spineAnimationState.SetAnimation(0, danceAnimationName, true);
        }
        public void RunAnimation()
        {
            spineAnimationState.SetAnimation(0, runAnimationName, true);
        }
        public void HurrayAnimation()
        {
            spineAnimationState.SetAnimation(0, hurrayAnimationName, true);
        }
        public void SleepAnimation()
        {
            spineAnimationState.SetAnimation(0, sleepAnimationName, true);
        }
        public void WaistAnimation()
        {
            spineAnimationState.SetAnimation(0, waistAnimationName, true);
        }
        public void CryingAnimation()
        {
            spineAnimationState.SetAnimation(0, cryingAnimationName, true);
        }
        /// <summary>
        /// The mouth animation also goes on track 0, so it replaces the current body animation
        /// instead of layering over it.
        /// </summary>
        public void MouthAnimation()
        {
            spineAnimationState.SetAnimation(0, mouthAnimationName, true);
        }
    }
}
