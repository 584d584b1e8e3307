/*
 * When the download succeeds, opens the file as a text reader and posts either success with that
 * reader or failure through MessageQueue.
 */
using System.IO;
using UnityEngine;

namespace RalneVan.Android.RemoteContent
{
    internal class DownloadTextTask : DownloadContentTask<StreamReader>
    {
        public override void OnDownloadSucceeded(string path)
        {
            StreamReader reader;
            try
            {
                reader = new StreamReader ( new FileStream(path, FileMode.Open) );
            }
            catch (FileNotFoundException ex)
            {
                // The message includes the whole exception text. Other exceptions from opening the
                // file are not caught here.
                MessageQueue.Instance.PostAction(() => Finish(false, "Can't load file: " + ex));
                return;
            }
            MessageQueue.Instance.PostAction(() => FinishSuccessfully(reader));
        }
    }
}
