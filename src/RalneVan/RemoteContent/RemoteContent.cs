/*
 * Declares remote content: the manager fetches the list through a task and looks items up by id.
 * Each item downloads with progress as a texture, text reader or asset bundle, or reads a texture
 * or text from cache.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RalneVan.RemoteContent
{
	public enum ContentType
	{
		Texture,
		Text,
		Bundle
	}

	public interface IContentManager
	{
		ITask<IEnumerable<IContent>> RequestContentList();

		IEnumerable<IContent> GetContentList();

		IContent GetContentById(string id);
	}

	public interface IContent
	{
		string Identifier { get; }

		IProgressTask<Texture2D> DownloadAsTexture();

		IProgressTask<StreamReader> DownloadAsText();

		IProgressTask<AssetBundle> DownloadAsBundle();

		ITask<Texture2D> ReadTextureFromCache();

		ITask<StreamReader> ReadTextFromCache();
	}
}
