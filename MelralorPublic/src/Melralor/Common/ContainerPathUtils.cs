using System;
using System.Collections.Generic;

namespace Melralor.Common
{
	public class ContainerPathUtils
	{
		/// <summary>
		/// Trailing slashes are dropped first, so "F:/2016/Hyd/" gives "Hyd"; a bare name with no
		/// slash gives an empty string.
		/// </summary>
		public string GetNameFromFullPath(string fullPath)
		{
			char[] arr = { '/', '\\' };
			//trim the end
			fullPath = fullPath.TrimEnd(arr);

			int firstIndex = fullPath.LastIndexOfAny(arr);
			if (firstIndex == -1)//not a path as such
			{
				return string.Empty;
			}
			else
			{
				return fullPath.Substring(firstIndex + 1);
			}
		}

		//returns the path alone containing the container. List container's path does not contain the name
		public string GetContainerPathFromFullPath(string fullPath)
		{
			char[] slashArr = { '/', '\\' };
			fullPath = fullPath.TrimEnd(slashArr);

			int firstIndex = fullPath.LastIndexOfAny(slashArr);
			
			if (firstIndex == -1) // no container holds this path
			{
				return string.Empty;
			}

			// Slashes before the last segment are trimmed too, so "F:/a//b" gives "F:/a".
			string containerPath = fullPath.Substring(0, firstIndex).TrimEnd(slashArr);
			return containerPath;
		}

		/// <summary>
		/// Same result as GetContainerPathFromFullPath for every input.
		/// </summary>
		public string GetParentFullPath(string fullPath)
		{
			char[] slashArr = { '/', '\\' };
			fullPath = fullPath.TrimEnd(slashArr);

			int firstIndex = fullPath.LastIndexOfAny(slashArr);

			if (firstIndex == -1) // no container holds this path
			{
				return string.Empty;
			}

			string containerPath = fullPath.Substring(0, firstIndex).TrimEnd(slashArr);
			return containerPath;
		}

		///<summary>
		///Does: Checks if the destinationPath is a sub container of sourcePath
		///i.e. destinationPath holds the sourcePath
		///This is invalid as Drag source cannot be dragged to it's own sub container
		///
		///In: Whole path with active list container
		///Example:
		///		ContainerPath1  = F:/2016/March/Hyd
		///		ContainerPath2  = F:/2016/March/Hyd/Photoshoot
		///
		///Out: True if 
		///		source = Hyd 
		///		destination = Photoshoot
		///</summary>
		public bool IsSecondCntSubContainerOfFirstCnt(string sourcePath, string destinationPath)
		{
			// Case-insensitive path-prefix test after trimming spaces and slashes; equal paths also
			// return true, while "F:/2016/Hyd" against "F:/2016/Hyderabad" does not.
			char[] charArr = { ' ', '/', '\\'};
			sourcePath = sourcePath.ToLower().Trim(charArr);
			destinationPath = destinationPath.ToLower().Trim(charArr);

			if (destinationPath == sourcePath || destinationPath.StartsWith(sourcePath + "/") || destinationPath.StartsWith(sourcePath + "\\"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Equality after lower-casing and trimming, so "F:/A/" and "f:/a" match.
		/// </summary>
		public bool AreTheSameContainers(string sourcePath, string destinationPath)
		{
			char[] charArr = { ' ', '/', '\\' };
			sourcePath = sourcePath.ToLower().Trim(charArr);
			destinationPath = destinationPath.ToLower().Trim(charArr);

			if (destinationPath.CompareTo(sourcePath) == 0)
			{
				return true;
			}
			return false;
		}
		

	}
}
