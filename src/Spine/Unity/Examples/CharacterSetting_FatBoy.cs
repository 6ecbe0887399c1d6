/*
 * Builds a customised outfit for a Spine-animated character at runtime by swapping the sprite
 * shown in each clothing slot. SelectClothes_Top and SelectClothes_Pants copy the sprites for a
 * chosen index from CharacterInfo.characterInfo into the per-part Sprite fields, falling back to
 * its nothing sprite, and then call Apply. Apply clones each template attachment with its chosen
 * sprite into one reused customSkin. It then either repacks that skin together with the default
 * skin into a single runtime atlas or sets it directly on the skeleton. Start runs Apply once with
 * the Inspector values and caches the AnimationState that the two animation methods rely on.
 */
using UnityEngine;
using Spine.Unity.Examples;
using Spine.Unity.Modules.AttachmentTools;
using Spine.Unity;
using Spine;

namespace Spine.Unity.Examples {
	/// <summary>
	/// Expects a SkeletonAnimation on the same GameObject; OnValidate, Awake and Apply each fetch
	/// it with GetComponent.
	/// </summary>
	public class CharacterSetting_FatBoy : MonoBehaviour {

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
		/// Each part uses three fields: the Sprite to show, the slot name, and the attachment key
		/// within that slot; Apply uses the slot and key to find the template attachment and remaps
		/// it to the sprite.
		/// </summary>
		[SpineSlot()]
		public string body_centerSlot;		//中身スロット情報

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

		/// <summary>
		/// Pants follow the same sprite, slot and key pattern, with a center piece plus two
		/// segments per leg, each remapped separately in Apply.
		/// </summary>
		[SpineSlot()]
		public string pants_centerSlot;		//中身スロット情報

		[SpineAttachment(slotField:"pants_centerSlot", skinField:"baseSkinName")]
		public string pants_centerKey;		//中身アタッチメントキー

		public Sprite left_leg1Sprite;		//左脚1スプライト

		[SpineSlot()]
		public string left_leg1Slot;		//左脚1スロット情報

		[SpineAttachment(slotField:"left_leg1Slot", skinField:"baseSkinName")]
		public string left_leg1Key;			//左脚1アタッチメントキー

		public Sprite left_leg2Sprite;		//左脚2スプライト

		[SpineSlot()]
		public string left_leg2Slot;		//左脚2スロット情報

		[SpineAttachment(slotField:"left_leg2Slot", skinField:"baseSkinName")]
		public string left_leg2Key;			//左脚2アタッチメントキー

		public Sprite right_leg1Sprite;		//右脚1スプライト

		[SpineSlot()]
		public string right_leg1Slot;		//右脚1スロット情報

		[SpineAttachment(slotField:"right_leg1Slot", skinField:"baseSkinName")]
		public string right_leg1Key;		//右脚1アタッチメントキー

		public Sprite right_leg2Sprite;		//右脚2スプライト

		[SpineSlot()]
		public string right_leg2Slot;		//右脚2スロット情報

		[SpineAttachment(slotField:"right_leg2Slot", skinField:"baseSkinName")]
		public string right_leg2Key;		//右脚2アタッチメントキー

		//ここまで

		public BoundingBoxFollower bbFollower;

		/// <summary>
		/// GetRepackedSkin writes these on every repacking Apply; when repack is false they keep
		/// whatever they held before.
		/// </summary>
		[Header("Do not assign")]
		public Texture2D runtimeAtlas;						//アトラステクスチャ
		public Material runtimeMaterial;					//アトラスマテリアル

		/// <summary>
		/// Created by the first Apply and then kept, so later calls overwrite the same slot and key
		/// entries rather than building a new skin.
		/// </summary>
		Skin customSkin;						//スキンのデータ

		SkeletonAnimation skeletonAnimation;	//アニメーション	
		/// <summary>
		/// Assigned in Start; IdleAnimation and HurrayAnimation use it, so they need Start to have
		/// run first.
		/// </summary>
		public AnimationState spineAnimationState;

		private bool backHair = true;										//未使用
		/// <summary>
		/// Must name a skin in the skeleton data; Apply reads every template attachment from it.
		/// </summary>
		[SpineSkin()] public string templateAttachmentsSkin = "base";		//アニメーションが使われているSkin名

		/// <summary>
		/// When true, Apply merges the default skin and customSkin into one skin backed by a new
		/// atlas texture; when false, it sets customSkin directly.
		/// </summary>
		[Header("Runtime Repack")]
		public bool repack = true;		//指定した画像をスキンに上書きする処理を行うか


		[SpineAnimation()]
		public string idleAnimationName;	//アイドルアニメーション
		[SpineAnimation()]
		public string hurrayAnimationName;	//喜びアニメーション

		/// <summary>
		/// Runs in the editor. It fills sourceMaterial only when it is empty, using the first
		/// material of the first atlas asset of the attached SkeletonDataAsset.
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

		/// <summary>
		/// The first Apply uses the sprites assigned in the Inspector, because no Select method has
		/// run yet.
		/// </summary>
		void Start(){
			spineAnimationState = skeletonAnimation.AnimationState;
			Apply();
		}
			
		/// <summary>
		/// code must be a valid index into fatBoyClothes_top. Every top part is reassigned, not
		/// only those the entry provides. For example, an entry with a center sprite but a null
		/// left_arm2 sets left_arm2Sprite to the nothing sprite, so a sleeve from the previous top
		/// does not remain after Apply.
		/// </summary>
		public void SelectClothes_Top(int code){
			clothes_topCode = code;

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].center != null){
				body_centerSprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].center;
			}else{
				body_centerSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].left_shoulder_sleeveless != null){
				left_shoulderSprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].left_shoulder_sleeveless;
			}else{
				left_shoulderSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].right_shoulder_sleeveless != null){
				right_shoulderSprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].right_shoulder_sleeveless;
			}else{
				right_shoulderSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].left_arm1 != null){
				left_arm1Sprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].left_arm1;
			}else{
				left_arm1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].left_arm2 != null){
				left_arm2Sprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].left_arm2;
			}else{
				left_arm2Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].right_arm1 != null){
				right_arm1Sprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].right_arm1;
			}else{
				right_arm1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_top[code].right_arm2 != null){
				right_arm2Sprite = CharacterInfo.characterInfo.fatBoyClothes_top[code].right_arm2;
			}else{
				right_arm2Sprite = CharacterInfo.characterInfo.nothing;
			}

			// Rebuilds the whole skin; the pants parts are re-applied with their current sprites.
			Apply();
		}

		/// <summary>
		/// Same pattern as SelectClothes_Top; code must be a valid index into fatBoyClothes_pants.
		/// </summary>
		public void SelectClothes_Pants(int code){
			clothes_pantsCode = code;

			if(CharacterInfo.characterInfo.fatBoyClothes_pants[code].center != null){
				pants_centerSprite = CharacterInfo.characterInfo.fatBoyClothes_pants[code].center;
			}else{
				pants_centerSprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_pants[code].left_leg1 != null){
				left_leg1Sprite = CharacterInfo.characterInfo.fatBoyClothes_pants[code].left_leg1;
			}else{
				left_leg1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_pants[code].right_leg1 != null){
				right_leg1Sprite = CharacterInfo.characterInfo.fatBoyClothes_pants[code].right_leg1;
			}else{
				right_leg1Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_pants[code].left_leg2 != null){
				left_leg2Sprite = CharacterInfo.characterInfo.fatBoyClothes_pants[code].left_leg2;
			}else{
				left_leg2Sprite = CharacterInfo.characterInfo.nothing;
			}

			if(CharacterInfo.characterInfo.fatBoyClothes_pants[code].right_leg2 != null){
				right_leg2Sprite = CharacterInfo.characterInfo.fatBoyClothes_pants[code].right_leg2;
			}else{
				right_leg2Sprite = CharacterInfo.characterInfo.nothing;
			}

			Apply();
		}

		//これがキャラクター作成のメインとなる処理
		//ここでは今使われているSpineAnimationのSkinを取得し、それに対して、指定されたスプライトを上書きした新たなスプライトを作成し
		//そのスプライトを適応したSkeletonDataAssetを作成、Skeletonに適応させたのちSkeletonAnimationに上書きし反映を行う
		private void Apply(){
			// Called from Start and after every clothing change. Each part goes through four
			// steps: find its slot index by name, read the attachment under that slot and key from
			// the template skin, clone it with GetRemappedClone using the chosen sprite and
			// sourceMaterial, and store the clone in customSkin under the same slot and key. The
			// slot names, keys and template skin must all resolve, because each result is used
			// directly.
			SkeletonAnimation mySkeletonAnimation = GetComponent<SkeletonAnimation>();	//キャラのAnimationデータを取得
			Skeleton skeleton = mySkeletonAnimation.Skeleton;	//Skeleton情報を取得

			customSkin = customSkin ?? new Skin("custom skin");		//指定されたスキンが存在しなければ、新規でスキンを作成

			Skin templateSkin = skeleton.Data.FindSkin(this.templateAttachmentsSkin);	//アニメーションが使われているスキンを取得
			//トップス変更箇所
			int body_centerSlotIndex = skeleton.FindSlotIndex(this.body_centerSlot);	//アニメーションが使われているスキンからスロットを探し、対象となるスロットを取得（今回は中身スロット）
			Attachment body_centerAttachment = templateSkin.GetAttachment(body_centerSlotIndex, this.body_centerKey);	//対象スロットに対して、アタッチメントを取得(nameで指定も可能)
			// Only the clone carries the new sprite's region; the template attachment is left
			// untouched, so it can be remapped again on the next call.
			Attachment body_centerNewAttachment = body_centerAttachment.GetRemappedClone(body_centerSprite, sourceMaterial);	//指定したスプライトをもとに、アタッチメントを上書き
			// Storing under an existing slot index and key replaces the earlier clone, so each
			// part keeps a single entry.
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

			int left_leg1SlotIndex = skeleton.FindSlotIndex(this.left_leg1Slot);
			Attachment left_leg1Attachment = templateSkin.GetAttachment(left_leg1SlotIndex, this.left_leg1Key);
			Attachment left_leg1NewAttachment = left_leg1Attachment.GetRemappedClone(left_leg1Sprite, sourceMaterial);
			customSkin.SetAttachment(left_leg1SlotIndex, this.left_leg1Key, left_leg1NewAttachment);

			int left_leg2SlotIndex = skeleton.FindSlotIndex(this.left_leg2Slot);
			Attachment left_leg2Attachment = templateSkin.GetAttachment(left_leg2SlotIndex, this.left_leg2Key);
			Attachment left_leg2NewAttachment = left_leg2Attachment.GetRemappedClone(left_leg2Sprite, sourceMaterial);
			customSkin.SetAttachment(left_leg2SlotIndex, this.left_leg2Key, left_leg2NewAttachment);

			int right_leg1SlotIndex = skeleton.FindSlotIndex(this.right_leg1Slot);
			Attachment right_leg1Attachment = templateSkin.GetAttachment(right_leg1SlotIndex, this.right_leg1Key);
			Attachment right_leg1NewAttachment = right_leg1Attachment.GetRemappedClone(right_leg1Sprite, sourceMaterial);
			customSkin.SetAttachment(right_leg1SlotIndex, this.right_leg1Key, right_leg1NewAttachment);

			int right_leg2SlotIndex = skeleton.FindSlotIndex(this.right_leg2Slot);
			Attachment right_leg2Attachment = templateSkin.GetAttachment(right_leg2SlotIndex, this.right_leg2Key);
			Attachment right_leg2NewAttachment = right_leg2Attachment.GetRemappedClone(right_leg2Sprite, sourceMaterial);
			customSkin.SetAttachment(right_leg2SlotIndex, this.right_leg2Key, right_leg2NewAttachment);
			//ここまで

			//バウンディングボックス変更箇所
			if(repack){
				// A fresh skin is built on every call. The default skin is appended first and
				// customSkin second, so each custom clone replaces the default attachment with the
				// same slot and key, while attachments found only in the default skin are kept.
				var repackedSkin = new Skin("repacked skin");
				repackedSkin.Append(skeleton.Data.DefaultSkin);
				repackedSkin.Append(customSkin);
				// Packs the regions of every attachment in the merged skin into one new texture
				// and returns a skin whose attachments point into it, along with the new material
				// and texture.
				repackedSkin = repackedSkin.GetRepackedSkin("repacked skin", sourceMaterial, out runtimeMaterial, out runtimeAtlas);
				skeleton.SetSkin(repackedSkin);
				// Re-reads bounding boxes from the newly set skin; skipped when no follower is
				// assigned.
				if(bbFollower != null) bbFollower.Initialize(overwrite:true);
			}else{
				skeleton.SetSkin(customSkin);												//指定したカスタムスキンを適応させる（runtimeMaterialは使用しないため代入しない）
			}

			// Puts every slot back to its setup attachment, resolved through the skin just set, so
			// the new clones show at once.
			skeleton.SetSlotsToSetupPose();	
			// A zero delta applies the current animation state without advancing time.
			mySkeletonAnimation.Update(0);												//Spine上での最終反映
			// After a repeated repack, the previous atlas texture and material are no longer held
			// by runtimeAtlas or runtimeMaterial, so this lets Unity release them.
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Replaces whatever is playing on track 0 with the idle animation and loops it.
		/// </summary>
		public void IdleAnimation(){
			spineAnimationState.SetAnimation(0, idleAnimationName,true);
		}

		/// <summary>
		/// Same as IdleAnimation, but uses hurrayAnimationName.
		/// </summary>
		public void HurrayAnimation(){
			spineAnimationState.SetAnimation(0, hurrayAnimationName,true);
		}

	}
}
