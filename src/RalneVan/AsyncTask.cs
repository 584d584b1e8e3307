/*
 * Lets a task serve as its own listener, so each callback finishes the task with that outcome and
 * any failure message.
 */
namespace RalneVan
{
	internal class AsyncTask : BasicTask, IAsyncTaskListener
	{

		public void OnTaskSucceeded()
		{
			FinishSuccessfully();
		}

		public void OnTaskFailed(string errorMessage)
		{
			Finish(false, errorMessage);
		}

	}

    public interface IAsyncTaskListener
    {

        void OnTaskSucceeded();

        void OnTaskFailed(string errorMessage);

    }


}
