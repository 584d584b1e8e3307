/*
 * Cloud save callbacks: one interface reports a single save's download progress, success or
 * failure; the other reports a query's list of saves or its error.
 */
using System.Collections.Generic;
using RalneVan.CloudSave;

namespace RalneVan.Android.CloudSave
{
    internal interface ICloudSaveDownloadListener
    {

        void OnDownloadSucceeded(ICloudSave save);

        void OnDownloadProgress(ICloudSave save, float progress);

        void OnDownloadFailed(ICloudSave save, string errorMessage);

    }

    internal interface ICloudSaveRequestListener
    {

        void OnQuerySucceeded(List<ICloudSave> saves);

        void OnQueryFailed(string errorMessage);

    }

}
