/*
 * Completes a refresh task and keeps the manager's cached save list in step with the result.
 */
using System.Collections.Generic;
using RalneVan.CloudSave;

namespace RalneVan.Android.CloudSave
{
	class RefreshCloudSaveListTask : BasicTask<IEnumerable<ICloudSave>>, ICloudSaveRequestListener
	{
		private CloudSaveManagerAndroid _cloudManager;

		public RefreshCloudSaveListTask(CloudSaveManagerAndroid cloudManager)
		{
			_cloudManager = cloudManager;
		}

		public void OnQuerySucceeded(List<ICloudSave> saves)
		{
			// The cache is updated before the task finishes, so code reacting to completion sees
			// the new list.
			_cloudManager.OnCloudSaveListRefreshed(saves);
			FinishSuccessfully(saves);
		}

		public void OnQueryFailed(string errorMessage)
		{
			// On failure the result is the manager's current list, loaded from Java if it was
			// never loaded before.
			FinishUnsuccessfully(_cloudManager.GetCloudSaveList(), errorMessage);
		}
	}
}
