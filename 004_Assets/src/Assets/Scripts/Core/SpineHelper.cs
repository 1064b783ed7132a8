using Spine.Unity;

/// <summary>
/// Spine avatar helpers.
/// </summary>
public class SpineHelper
{
	// avatar parts; the name is the suffix of the CostumeItems_<part> tables and (lower case) the CostumeItems.type value and the slot name.
	// flags: a costume set (CostumeDetail) holds several parts, indexed by the part's value
	[System.Flags]
	public enum AvatarPart
	{
		HAT = 1,
		HAIR = 2,
		HEAD = 4,
		FACE = 8,
		GLASSES = 16,
		DRESS = 32,
		WEAPON = 64,
		MANDRAKE = 128,
	}

	// 부위 슬롯에 스킨을 입힌다
	public static void SwapAvatarPart(SkeletonRenderer arg_Renderer, AvatarPart arg_Part, string arg_Skin)
	{
		arg_Renderer.skeleton.SetAttachment(arg_Part.ToString().ToLower(), arg_Skin);
	}

	// 부위 슬롯을 비운다
	public static void DisablePart(SkeletonRenderer arg_Renderer, AvatarPart arg_Part)
	{
		arg_Renderer.skeleton.SetAttachment(arg_Part.ToString().ToLower(), null);
	}

	// 캐릭터 정보의 코스튬 번호대로 아바타를 입힌다 (번호에 맞는 스킨이 없으면 그 부위는 비운다)
	public static void SetAvatarFromData(SkeletonRenderer arg_Renderer, CharacterIdentity arg_Data)
	{
		SetAvatarPart(arg_Renderer, AvatarPart.HAIR, arg_Data.m_SkinNum_Hair);
		SetAvatarPart(arg_Renderer, AvatarPart.FACE, arg_Data.m_SkinNum_Face);
		SetAvatarPart(arg_Renderer, AvatarPart.DRESS, arg_Data.m_SkinNum_Dress);
		SetAvatarPart(arg_Renderer, AvatarPart.GLASSES, arg_Data.m_SkinNum_Glasses);
		SetAvatarPart(arg_Renderer, AvatarPart.HAT, arg_Data.m_SkinNum_Hat);
		SetAvatarPart(arg_Renderer, AvatarPart.WEAPON, arg_Data.m_SkinNum_Weapon);
	}

	// 맨드레이크 스킨을 입힌다. 하우스 레벨이 보상 의상 레벨에 이르렀거나 arg_Dress 이면 보상 의상까지 입히고 true
	public static bool ChangeMandrakeAvatar(SkeletonRenderer arg_Renderer, int arg_MandrakeUID, bool arg_Dress = false)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeUID), false, "skinid");
		if (qr.Step())
		{
			SwapAvatarPart(arg_Renderer, AvatarPart.MANDRAKE, qr.GetString("skinid"));
		}
		qr.Release();

		qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "MandrakeLevelReward", string.Format("uid=(select uid from houses where mandrakeid = {0})", arg_MandrakeUID), false, "dress_level", "dress_image");
		bool dressed = false;
		if (qr.Step() && !qr.IsNULL("dress_image"))
		{
			House house = MandrakeManager.GetHouseByMandrakeId(arg_MandrakeUID);
			int level = house == null ? 0 : house.m_Info.Level;

			if (arg_Dress || level >= qr.GetInteger("dress_level"))
			{
				SwapAvatarPart(arg_Renderer, AvatarPart.DRESS, qr.GetString("dress_image"));
				dressed = true;
			}
		}
		qr.Release();

		return dressed;
	}

	// 맨드레이크 스킨만 바꾼다 (Mandrakes.skinid)
	public static void ChangeSkin(SkeletonRenderer arg_Renderer, string arg_SkinName)
	{
		SwapAvatarPart(arg_Renderer, AvatarPart.MANDRAKE, arg_SkinName);
	}

	// 맨드레이크의 성격별 애니메이션 ("stand_A" ...)
	public static void ChangeMandrakeAnimation(SkeletonAnimation arg_Ani, Character.Animation arg_Animation, int arg_MandrakeUID, bool arg_Loop = true)
	{
		SQLiteQuery qr = LocalDBManager.GetQueryResult(QueryBuilder.Style.SELECT, "Mandrakes", string.Format("uid={0}", arg_MandrakeUID), false, "personality");
		string personality = qr.Step() ? qr.GetString("personality") : string.Empty;
		qr.Release();

		arg_Ani.loop = arg_Loop;
		arg_Ani.AnimationName = string.Format("{0}_{1}", arg_Animation.ToString().ToLower(), personality);
	}

	static void SetAvatarPart(SkeletonRenderer arg_Renderer, AvatarPart arg_Part, int arg_Image)
	{
		string skin = DBWrapper.GetSkinNameByCostumeId(arg_Part, arg_Image);

		if (skin == null)
		{
			DisablePart(arg_Renderer, arg_Part);
		}
		else
		{
			SwapAvatarPart(arg_Renderer, arg_Part, skin);
		}
	}
}
