/*
 * Dresses a Spine-animated character at runtime by replacing the sprite in each clothing slot with
 * one chosen from CharacterInfo.characterInfo. SelectClothes_Top and SelectClothes_Pants fill the
 * per-part Sprite fields for a given index, substituting the nothing sprite for missing parts, and
 * then call Apply. Apply clones each template attachment with its sprite into a persistent
 * customSkin and sets the result on the skeleton, optionally after repacking it with the default
 * skin into one atlas. The pants here consist of a center piece, a hip2 piece and one segment per
 * leg.
 */
using UnityEngine;
using Spine.Unity.Examples;
using Spine.Unity.Modules.AttachmentTools;
using Spine.Unity;
using Spine;

namespace Spine.Unity.Examples {
	/// <summary>
	/// Expects a SkeletonAnimation on the same GameObject; it is looked up with GetComponent in
	/// OnValidate, Awake and Apply.
	/// </summary>
	public class CharacterSetting_FatGirl : MonoBehaviour {

		//------------------------------------------------------------------------------------------
		//ここから先は選択されたキャラクター情報

		private int hairCode;		//髪型コード
		private int hairColorCode;	//髪色コード
		private int eyesCode;		//目の形コード
		private int eyesColorCode;	//目の色コード
		private int clothes_topCode;		//トップスコード
		private int clothes_pantsCode;		//ボトムスコード
		private int clothes_shoesCode;		//シューズコード

		//ここまで

		public Material sourceMaterial;		//テクスチャのマテリアル情報

		//ここからはトップスに関する情報

		[Header("Top")]
		public Sprite body_centerSprite;	//中身スプライト

		/// <summary>
		/// Each part is a triple of fields: the sprite to display, the slot to change, and the
		/// attachment key in the template skin for that slot.
		/// </summary>
		[SpineSlot()]
		public string body_centerSlot;		//中身スロット情報

		/// <summary>
		/// This attribute only drives the Inspector picker; at runtime the key is looked up in the
		/// skin named by templateAttachmentsSkin.
		/// </summary>
		[SpineAttachment(slotField:"body_centerSlot", skinField:"baseSkinName")]
		public string body_centerKey;		//中身アタッチメントキー

		public Sprite left_arm1Sprite;		//左腕1スプライト

		[SpineSlot()]
		public string left_arm1Slot;		//左腕1スロット情報

		[SpineAttachment(slotField:"left_arm1Slot", skinField:"baseSkinName")]
		public string left_arm1Key;			//左腕1アタッチメントキー

		public Sprite left_arm2Sprite;		//左腕2スプライト

		[SpineSlot()]
		public string left_arm2Slot;		//左腕2スロット情報

		[SpineAttachment(slotField:"left_arm2Slot", skinField:"baseSkinName")]
		public string left_arm2Key;			//左腕2アタッチメントキー

		public Sprite right_arm1Sprite;		//右腕1スプライト

		[SpineSlot()]
		public string right_arm1Slot;		//右腕1スロット情報

		[SpineAttachment(slotField:"right_arm1Slot", skinField:"baseSkinName")]
		public string right_arm1Key;		//右腕1アタッチメントキー

		public Sprite right_arm2Sprite;		//右腕2スプライト

		[SpineSlot()]
		public string right_arm2Slot;		//右腕2スロット情報

		[SpineAttachment(slotField:"right_arm2Slot", skinField:"baseSkinName")]
		public string right_arm2Key;		//右腕2アタッチメントキー

		public Sprite left_shoulderSprite;		//左肩スプライト

		[SpineSlot()]
		public string left_shoulderSlot;		//左肩スロット情報

		[SpineAttachment(slotField:"left_shoulderSlot", skinField:"baseSkinName")]
		public string left_shoulderKey;		//左肩アタッチメントキー

		public Sprite right_shoulderSprite;		//右肩スプライト

		[SpineSlot()]
		public string right_shoulderSlot;		//右肩スロット情報

		[SpineAttachment(slotField:"right_shoulderSlot", skinField:"baseSkinName")]
		public string right_shoulderKey;		//右肩アタッチメントキー

		//ここまで

		//ここからはボトムスに関する情報

		[Header("Pants")]
		public Sprite pants_centerSprite;	//中身スプライト

		[SpineSlot()]
		public string pants_centerSlot;		//中身スロット情報

		[SpineAttachment(slotField:"pants_centerSlot", skinField:"baseSkinName")]
		public string pants_centerKey;		//中身アタッチメントキー

		/// <summary>
		/// Like every other part, hip2 is always remapped in Apply, using the nothing sprite when
		/// the selected pants have no hip2 image.
		/// </summary>
		public Sprite hip2Sprite;		//左腰2スプライト

		[SpineSlot()]
		public string hip2Slot;		//左腰2スロット情報

		[SpineAttachment(slotField:"hip2Slot", skinField:"baseSkinName")]
		public string hip2Key;			//左腰2アタッチメントキー

		public Sprite left_leg1Sprite;		//左脚1スプライト

		[SpineSlot()]
		public string left_leg1Slot;		//左脚1スロット情報

		[SpineAttachment(slotField:"left_leg1Slot", skinField:"baseSkinName")]
		public string left_leg1Key;			//左脚1アタッチメントキー

		public Sprite right_leg1Sprite;		//右脚1スプライト

		[SpineSlot()]
		public string right_leg1Slot;		//右脚1スロット情報

		[SpineAttachment(slotField:"right_leg1Slot", skinField:"baseSkinName")]
		public string right_leg1Key;		//右脚1アタッチメントキー

		//ここまで

		public BoundingBoxFollower bbFollower;

		/// <summary>
		/// These are outputs of repacking only; a non-repacking Apply leaves their earlier values
		/// in place.
		/// </summary>
		[Header("Do not assign")]
		public Texture2D runtimeAtlas;						//アトラステクスチャ
		public Material runtimeMaterial;					//アトラスマテリアル

		/// <summary>
		/// Lives across Apply calls; each call overwrites its entries per slot and key.
		/// </summary>
		Skin customSkin;						//スキンのデータ

		SkeletonAnimation skeletonAnimation;	//アニメーション	
		/// <summary>
		/// Available only after Start; calling the animation methods earlier finds it unset.
		/// </summary>
		public AnimationState spineAnimationState;						//アニメーションの制御

		/// <summary>
		/// Apply reads all template attachments from the skin with this name, so the name has to
		/// exist in the skeleton data.
		/// </summary>
		[SpineSkin()] public string templateAttachmentsSkin = "base";		//アニメーションが使われているSkin名

		/// <summary>
		/// Chooses between setting customSkin directly and building a merged, repacked skin with
		/// its own texture.
		/// </summary>
		[Header("Runtime Repack")]
		public bool repack = true;		//指定した画像をスキンに上書きする処理を行うか

		[SpineAnimation()]
		public string idleAnimationName;	//アイドルアニメーション
		[SpineAnimation()]
		public string hurrayAnimationName;	//喜びアニメーション

		/// <summary>
		/// Editor callback that supplies a default sourceMaterial from the first atlas asset's
		/// first material, and only when none is assigned.
		/// </summary>
		private void OnValidate () {
			if(sourceMaterial == null){
				skeletonAnimation = GetComponent<SkeletonAnimation>();
				if(skeletonAnimation != null){
					sourceMaterial = skeletonAnimation.SkeletonDataAsset.atlasAssets[0].materials[0];	//テクスチャのマテリアル情報
				}
			}
		}

		void Awake(){
			skeletonAnimation = GetComponent<SkeletonAnimation>();
		}

		void Start(){
			spineAnimationState = skeletonAnimation.AnimationState;
			Apply();	//各情報から対応画像を取得して、テクスチャ、マテリアルの適応を行う
		}

		/// <summary>
		/// code must be a valid index into fatGirlClothes_top. All seven top parts are reassigned
		/// so that parts from the previous top cannot remain. For example, a top whose right_arm2
		/// is null ends up with right_arm2Sprite set to the nothing sprite.
		/// </summary>
		public void SelectClothes_Top(int code){
			clothes_topCode = code;

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].center != null){
				body_centerSprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].center;
			}else{
				body_centerSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].left_shoulder_sleeveless != null){
				left_shoulderSprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].left_shoulder_sleeveless;
			}else{
				left_shoulderSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].right_shoulder_sleeveless != null){
				right_shoulderSprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].right_shoulder_sleeveless;
			}else{
				right_shoulderSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].left_arm1 != null){
				left_arm1Sprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].left_arm1;
			}else{
				left_arm1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].left_arm2 != null){
				left_arm2Sprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].left_arm2;
			}else{
				left_arm2Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].right_arm1 != null){
				right_arm1Sprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].right_arm1;
			}else{
				right_arm1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_top[code].right_arm2 != null){
				right_arm2Sprite = CharacterInfo.characterInfo.fatGirlClothes_top[code].right_arm2;
			}else{
				right_arm2Sprite = CharacterInfo.characterInfo.nothing;
			}

			// The pants parts are also rebuilt, keeping their current sprites.
			Apply();
		}

		/// <summary>
		/// code must be a valid index into fatGirlClothes_pants; all four pants parts are
		/// reassigned before Apply.
		/// </summary>
		public void SelectClothes_Pants(int code){
			clothes_pantsCode = code;

			if(CharacterInfo.characterInfo.fatGirlClothes_pants[code].center != null){
				pants_centerSprite = CharacterInfo.characterInfo.fatGirlClothes_pants[code].center;
			}else{
				pants_centerSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_pants[code].hip2 != null){
				hip2Sprite = CharacterInfo.characterInfo.fatGirlClothes_pants[code].hip2;
			}else{
				hip2Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_pants[code].left_leg1 != null){
				left_leg1Sprite = CharacterInfo.characterInfo.fatGirlClothes_pants[code].left_leg1;
			}else{
				left_leg1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatGirlClothes_pants[code].right_leg1 != null){
				right_leg1Sprite = CharacterInfo.characterInfo.fatGirlClothes_pants[code].right_leg1;
			}else{
				right_leg1Sprite = CharacterInfo.characterInfo.nothing;
			}

			Apply();
		}

		//これがキャラクター作成のメインとなる処理
		//ここでは今使われているSpineAnimationのSkinを取得し、それに対して、指定されたスプライトを上書きした新たなスプライトを作成し
		//そのスプライトを適応したSkeletonDataAssetを作成、Skeletonに適応させたのちSkeletonAnimationに上書きし反映を行う
		private void Apply(){
			// Runs from Start and after each clothing selection. For every part it resolves the
			// slot index, fetches the template attachment for that slot and key, clones it with
			// the part's sprite and sourceMaterial, and writes the clone into customSkin. Every
			// slot name, key and the template skin must resolve, since each result is used without
			// checks.
			SkeletonAnimation mySkeletonAnimation = GetComponent<SkeletonAnimation>();	//キャラのAnimationデータを取得
			Skeleton skeleton = mySkeletonAnimation.Skeleton;	//Skeleton情報を取得

			customSkin = customSkin ?? new Skin("custom skin");		//指定されたスキンが存在しなければ、新規でスキンを作成

			Skin templateSkin = skeleton.Data.FindSkin(this.templateAttachmentsSkin);	//アニメーションが使われているスキンを取得
			//トップス変更箇所
			int body_centerSlotIndex = skeleton.FindSlotIndex(this.body_centerSlot);	//アニメーションが使われているスキンからスロットを探し、対象となるスロットを取得（今回は中身スロット）
			Attachment body_centerAttachment = templateSkin.GetAttachment(body_centerSlotIndex, this.body_centerKey);	//対象スロットに対して、アタッチメントを取得(nameで指定も可能)
			// The template attachment stays as it is, so the same source can be remapped with
			// another sprite on the next call.
			Attachment body_centerNewAttachment = body_centerAttachment.GetRemappedClone(body_centerSprite, sourceMaterial);	//指定したスプライトをもとに、アタッチメントを上書き
			// Writing the same slot and key again replaces the previous clone, so customSkin does
			// not grow across calls.
			customSkin.SetAttachment(body_centerSlotIndex, this.body_centerKey, body_centerNewAttachment);	//指定したカスタムスキンに対して、新規に上書きしたアタッチメントを適応

			int left_shoulderSlotIndex = skeleton.FindSlotIndex(this.left_shoulderSlot);
			Attachment left_shoulderAttachment = templateSkin.GetAttachment(left_shoulderSlotIndex, this.left_shoulderKey);
			Attachment left_shoulderNewAttachment = left_shoulderAttachment.GetRemappedClone(left_shoulderSprite, sourceMaterial);
			customSkin.SetAttachment(left_shoulderSlotIndex, this.left_shoulderKey, left_shoulderNewAttachment);

			int right_shoulderSlotIndex = skeleton.FindSlotIndex(this.right_shoulderSlot);
			Attachment right_shoulderAttachment = templateSkin.GetAttachment(right_shoulderSlotIndex, this.right_shoulderKey);
			Attachment right_shoulderNewAttachment = right_shoulderAttachment.GetRemappedClone(right_shoulderSprite, sourceMaterial);
			customSkin.SetAttachment(right_shoulderSlotIndex, this.right_shoulderKey, right_shoulderNewAttachment);

			int left_arm1SlotIndex = skeleton.FindSlotIndex(this.left_arm1Slot);
			Attachment left_arm1Attachment = templateSkin.GetAttachment(left_arm1SlotIndex, this.left_arm1Key);
			Attachment left_arm1NewAttachment = left_arm1Attachment.GetRemappedClone(left_arm1Sprite, sourceMaterial);
			customSkin.SetAttachment(left_arm1SlotIndex, this.left_arm1Key, left_arm1NewAttachment);

			int left_arm2SlotIndex = skeleton.FindSlotIndex(this.left_arm2Slot);
			Attachment left_arm2Attachment = templateSkin.GetAttachment(left_arm2SlotIndex, this.left_arm2Key);
			Attachment left_arm2NewAttachment = left_arm2Attachment.GetRemappedClone(left_arm2Sprite, sourceMaterial);
			customSkin.SetAttachment(left_arm2SlotIndex, this.left_arm2Key, left_arm2NewAttachment);

			int right_arm1SlotIndex = skeleton.FindSlotIndex(this.right_arm1Slot);
			Attachment right_arm1Attachment = templateSkin.GetAttachment(right_arm1SlotIndex, this.right_arm1Key);
			Attachment right_arm1NewAttachment = right_arm1Attachment.GetRemappedClone(right_arm1Sprite, sourceMaterial);
			customSkin.SetAttachment(right_arm1SlotIndex, this.right_arm1Key, right_arm1NewAttachment);

			int right_arm2SlotIndex = skeleton.FindSlotIndex(this.right_arm2Slot);
			Attachment right_arm2Attachment = templateSkin.GetAttachment(right_arm2SlotIndex, this.right_arm2Key);
			Attachment right_arm2NewAttachment = right_arm2Attachment.GetRemappedClone(right_arm2Sprite, sourceMaterial);
			customSkin.SetAttachment(right_arm2SlotIndex, this.right_arm2Key, right_arm2NewAttachment);
			//ここまで

			//ボトムス変更箇所
			int pants_centerSlotIndex = skeleton.FindSlotIndex(this.pants_centerSlot);
			Attachment pants_centerAttachment = templateSkin.GetAttachment(pants_centerSlotIndex, this.pants_centerKey);
			Attachment pants_centerNewAttachment = pants_centerAttachment.GetRemappedClone(pants_centerSprite, sourceMaterial);
			customSkin.SetAttachment(pants_centerSlotIndex, this.pants_centerKey, pants_centerNewAttachment);

			// The hip2 part is handled exactly like the other pants parts.
			int hip2SlotIndex = skeleton.FindSlotIndex(this.hip2Slot);
			Attachment hip2Attachment = templateSkin.GetAttachment(hip2SlotIndex, this.hip2Key);
			Attachment hip2NewAttachment = hip2Attachment.GetRemappedClone(hip2Sprite, sourceMaterial);
			customSkin.SetAttachment(hip2SlotIndex, this.hip2Key, hip2NewAttachment);

			int left_leg1SlotIndex = skeleton.FindSlotIndex(this.left_leg1Slot);
			Attachment left_leg1Attachment = templateSkin.GetAttachment(left_leg1SlotIndex, this.left_leg1Key);
			Attachment left_leg1NewAttachment = left_leg1Attachment.GetRemappedClone(left_leg1Sprite, sourceMaterial);
			customSkin.SetAttachment(left_leg1SlotIndex, this.left_leg1Key, left_leg1NewAttachment);

			int right_leg1SlotIndex = skeleton.FindSlotIndex(this.right_leg1Slot);
			Attachment right_leg1Attachment = templateSkin.GetAttachment(right_leg1SlotIndex, this.right_leg1Key);
			Attachment right_leg1NewAttachment = right_leg1Attachment.GetRemappedClone(right_leg1Sprite, sourceMaterial);
			customSkin.SetAttachment(right_leg1SlotIndex, this.right_leg1Key, right_leg1NewAttachment);
			//ここまで

			//バウンディングボックス変更箇所
			if(repack){
				// Default skin first, then customSkin: where both define the same slot and key,
				// the custom clone wins, and default-only attachments survive into the merged
				// skin.
				var repackedSkin = new Skin("repacked skin");
				repackedSkin.Append(skeleton.Data.DefaultSkin);
				repackedSkin.Append(customSkin);
				// Produces a skin whose attachments all sample one newly packed texture, and
				// returns that texture and its material through the out fields.
				repackedSkin = repackedSkin.GetRepackedSkin("repacked skin", sourceMaterial, out runtimeMaterial, out runtimeAtlas);
				skeleton.SetSkin(repackedSkin);
				// Bounding boxes are rebuilt from the new skin when a follower is assigned.
				if(bbFollower != null) bbFollower.Initialize(overwrite:true);
			}else{
				// Without repacking, slots that customSkin has no entry for are resolved by Spine
				// through the skeleton data's default skin.
				skeleton.SetSkin(customSkin);												//指定したカスタムスキンを適応させる（runtimeMaterialは使用しないため代入しない）
			}

			// Resets each slot to its setup attachment as resolved by the new skin, so the swapped
			// clothing is shown right away.
			skeleton.SetSlotsToSetupPose();	
			// Applies the animation state with zero elapsed time.
			mySkeletonAnimation.Update(0);												//Spine上での最終反映
			// Lets Unity free assets nothing references anymore, such as a texture and material
			// from an earlier repack that runtimeAtlas and runtimeMaterial no longer hold.
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Starts the idle animation looping on track 0, replacing the current one.
		/// </summary>
		public void IdleAnimation(){
			spineAnimationState.SetAnimation(0, idleAnimationName,true);
		}

		/// <summary>
		/// Starts the hurray animation looping on track 0.
		/// </summary>
		public void HurrayAnimation(){
			spineAnimationState.SetAnimation(0, hurrayAnimationName,true);
		}

	}
}
