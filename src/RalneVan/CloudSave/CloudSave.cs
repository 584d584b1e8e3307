/*
 * Declares cloud saves: the manager refreshes the save list through a task, returns the list and
 * looks a save up or creates one by identifier; each save uploads through a task, downloads with
 * progress into a stream, or reads and writes its cache through streams.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RalneVan.CloudSave
{
	public interface ICloudSaveManager
	{
		ITask<IEnumerable<ICloudSave>> RefreshCloudSaveList();

		IEnumerable<ICloudSave> GetCloudSaveList();

		ICloudSave GetCloudSaveById(string identifier);

		ICloudSave GetOrCreateNew(string identifier);
	}

	public interface ICloudSave
	{
		string Identifier { get; }

		DateTime Updated { get; }

		string RemoteHash { get; }

		ITask Upload();

		IProgressTask<Stream> DownloadAndRead();

		Stream ReadFromCache();

		Stream OpenForWrite();
	}
}
