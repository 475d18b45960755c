using System.Collections.Generic;
using Facebook;
using Melralor.Public.ContainerDomain;
using Melralor.Public.FileDomain;

namespace FacebookDataSource
{
	/// <summary>
	/// The base type must also be serializable for instances to round-trip; only the fields below
	/// marked otherwise are skipped.
	/// </summary>
	[System.Serializable]
	internal sealed class FacebookContainer : Container
	{
		/// <summary>
		/// Not written by binary serialization, so after deserializing this list is null until
		/// SetImages is called again; GetImages can return null.
		/// </summary>
		[System.NonSerialized]
		private IList<Image> image_list;

		private FacebookCntTypeEnum cntTypeEnum;

		private string folder_name;

		private string album_id;

		private int image_count;

		private bool is_synced = false;

		private string root_path;

		public FacebookContainer(string displayName, string parentHierarchyPath) : base(displayName, parentHierarchyPath)
		{
		}

		/// <summary>
		/// 云相册类型
		/// </summary>
		/// <returns></returns>
		public FacebookCntTypeEnum GetContainerType()
		{
			return cntTypeEnum;
		}

		/// <summary>
		/// 设置云相册类型
		/// </summary>
		/// <param name="cntTypeEnum"></param>
		public void SetContainerType(FacebookCntTypeEnum cntTypeEnum)
		{
			this.cntTypeEnum = cntTypeEnum;
		}

		/// <summary>
		/// 文件夹名称
		/// </summary>
		/// <returns></returns>
		public string GetFolderName()
		{
			return folder_name;
		}

		/// <summary>
		/// 设置文件夹名称
		/// </summary>
		/// <param name="folder_name"></param>
		public void SetFolderName(string folder_name)
		{
			this.folder_name = folder_name;
		}

		/// <summary>
		/// 完整路径
		/// </summary>
		/// <returns></returns>
		private string getFullLinkRoot()
		{
			// Joins with a forward slash, e.g. root "albums" and folder "Trip" give "albums/Trip";
			// a null part becomes empty, giving "albums/" or "/Trip".
			return GetRootPath() + "/" + GetFolderName();
		}

		/// <summary>
		/// 相册ID
		/// </summary>
		/// <returns></returns>
		public string GetAlbumId()
		{
			return album_id;
		}

		/// <summary>
		/// 设置相册ID
		/// </summary>
		/// <param name="album_id"></param>
		public void SetAlbumId(string album_id)
		{
			this.album_id = album_id;
		}

		/// <summary>
		/// 图片数目
		/// </summary>
		/// <returns></returns>
		public int GetImageCount()
		{
			return image_count;
		}

		/// <summary>
		/// 设置图片数目
		/// </summary>
		/// <param name="image_count"></param>
		public void SetImageCount(int image_count)
		{
			// Stored as given and not checked against the image list, so the two can differ.
			this.image_count = image_count;
		}

		/// <summary>
		/// 是否已同步
		/// </summary>
		/// <returns></returns>
		public bool IsSynced()
		{
			return is_synced;
		}

		/// <summary>
		/// 设置是否已同步
		/// </summary>
		/// <param name="is_synced"></param>
		public void SetSynced(bool is_synced)
		{
			this.is_synced = is_synced;
		}

		/// <summary>
		/// 根路径
		/// </summary>
		/// <returns></returns>
		public string GetRootPath()
		{
			return root_path;
		}

		/// <summary>
		/// 设置根路径
		/// </summary>
		/// <param name="root_path"></param>
		public void SetRootPath(string root_path)
		{
			this.root_path = root_path;
		}

		public IList<Image> GetImages()
		{
			return image_list;
		}

		/// <summary>
		/// Keeps the caller's list instance rather than a copy.
		/// </summary>
		public void SetImages(IList<Image> image_list)
		{
			this.image_list = image_list;
		}
	}
}
