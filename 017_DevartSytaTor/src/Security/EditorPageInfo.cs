using System;

namespace Devart.SytaTor.Security
{
	/// <summary>
	/// One page of a security editor: the page's type, made when its tab is first shown, with its
	/// title, image and help keyword.
	/// </summary>
	public class EditorPageInfo
	{
		public EditorPageInfo(string id, string title, int imageId, Type editorPageType)
		{
			Id = id;
			Title = title;
			ImageId = imageId;
			EditorPageType = editorPageType;
		}

		public string Id { get; }

		public string Title { get; }

		public int ImageId { get; set; }

		public Type EditorPageType { get; set; }

		public string HelpKeyword { get; set; }
	}
}
