/*
 * Protobuf-serialized width and height of a tile area.
 */
using ProtoBuf;

namespace VELROVIK.ShareDataFormat
{
	[ProtoContract]
	public struct UserTileSize
	{
		[ProtoMember(1)]
		public int Width;
		[ProtoMember(2)]
		public int Height;
		/// <summary>
		/// The product of width and height, e.g. 3 by 4 gives 12; it is computed on read and not
		/// serialized.
		/// </summary>
		public int TotalCount
		{
			get
			{
				return Width * Height;
			}
		}

		public UserTileSize(int width_, int height_)
		{
			Width   = width_;
			Height  = height_;
		}
	}
}
