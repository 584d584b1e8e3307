/*
 * Avatar download callbacks: a Unity texture on success, otherwise an error.
 */
using UnityEngine;


namespace RalneVan.Android.Login
{
    public interface IDownloadAvatarListener
    {

        void OnDownloadSucceeded(Texture2D tex);

        void OnDownloadFailed(string errorMessage);

    }

}
