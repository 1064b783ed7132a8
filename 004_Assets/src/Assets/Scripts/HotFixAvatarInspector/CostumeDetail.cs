/*
 * Stores an avatar part and a fixed table of 129 image numbers, read and written by casting an
 * AvatarPart value to int.
 */
using UnityEngine;

public class CostumeDetail
{
	public SpineHelper.AvatarPart m_Part;
	private int[] m_Images;

	public CostumeDetail( SpineHelper.AvatarPart arg_Part )
	{
		m_Part = arg_Part;
		m_Images = new int[129];
	}

	public void SetImage( SpineHelper.AvatarPart arg_Part, int arg_Image )
	{
		m_Images[ (int)arg_Part ] = arg_Image;
	}

	public int GetImage( SpineHelper.AvatarPart arg_Part )
	{
		return m_Images[ (int)arg_Part ];
	}
}
