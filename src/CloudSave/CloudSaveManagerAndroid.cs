/*
 * Keeps a C# list of cloud save wrappers that other classes look up by identifier; a null list
 * means it has not been loaded yet. The list is filled lazily from Java, replaced by refresh
 * results, and extended whenever a new save is created.
 */
using System.Collections.Generic;
using System.Linq;
using RalneVan.CloudSave;
using UnityEngine;

namespace RalneVan.Android.CloudSave
{
	class CloudSaveManagerAndroid : ICloudSaveManager
	{
		private readonly AndroidJavaObject _manager;
		private List<ICloudSave> _cloudSaves;

		public CloudSaveManagerAndroid(AndroidJavaObject obj)
		{
			_manager = obj;
		}

		public ITask<IEnumerable<ICloudSave>> RefreshCloudSaveList()
		{
			var task = new RefreshCloudSaveListTask(this);
			task.Action = () => SdkAndroid.RunOnUiThread(() => _manager.Call("refreshSaveGameList",
				new CloudSaveRequestListenerProxy(task)));
			task.Start();
			return task;
		}

		public IEnumerable<ICloudSave> GetCloudSaveList()
		{
			// The list is loaded only once; after that the cached list is returned even if Java
			// has changed, until a refresh replaces it.
			if (_cloudSaves == null)
			{
				var savesObject = _manager.Call<AndroidJavaObject>("getSaveGameList");
				_cloudSaves = savesObject == null ? new List<ICloudSave>() : CloudSaveAndroid.ConvertArray(savesObject).ToList();
			}

			return _cloudSaves;
		}

		public ICloudSave GetCloudSaveById(string identifier)
		{
			// Unlike GetCloudSaveList, this never triggers a load, so every lookup returns null
			// until a load has happened.
			return _cloudSaves == null ? null : _cloudSaves.FirstOrDefault(cloudSave => cloudSave.Identifier == identifier);
		}

		public ICloudSave GetOrCreateNew(string identifier)
		{
			var cloudSave = GetCloudSaveById(identifier);
			if (cloudSave == null)
			{
				// An invalid identifier throws BratetorException before Java is asked to create
				// anything.
				var isValid = _manager.Call<bool>("checkIdentifierValid", identifier);
				if (!isValid)
					throw new BratetorException("Save identifier '" + identifier + "' is not valid");

				var obj = _manager.Call<AndroidJavaObject>("getOrCreateNew", identifier);
				cloudSave = new CloudSaveAndroid(obj);
				if (_cloudSaves == null)
					_cloudSaves = new List<ICloudSave>();
				_cloudSaves.Add(cloudSave);
			}

			return cloudSave;
		}

		public void OnCloudSaveListRefreshed(List<ICloudSave> saves)
		{
			_cloudSaves = saves.ToList();
		}
	}
}
