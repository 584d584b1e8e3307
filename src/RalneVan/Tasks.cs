using System;

namespace RalneVan
{
	/// <summary>
	/// An operation that ends once, either successfully or with an error message.
	/// </summary>
	public interface ITask
	{
		bool IsFinished();

		bool IsFailed();

		string ErrorMessage { get; }

		/// <summary>
		/// The callback runs when the task ends, or at once when it has already ended.
		/// </summary>
		void NotifyWhenFinished(Action<ITask> callback);
	}

	public interface ITask<T> : ITask
	{
		T Result { get; }
	}

	public interface IProgressTask<T> : ITask<T>
	{
		/// <summary>
		/// The fraction done, from 0 to 1.
		/// </summary>
		float Progress { get; }

		event Action<IProgressTask<T>> ProgressChanged;
	}

	/// <summary>
	/// A task whose Action starts the work; the work ends it through one of the Finish methods.
	/// </summary>
	public class BasicTask : ITask
	{
		private bool _finished;
		private bool _failed;
		private Action<ITask> _finishedCallbacks;

		public Action Action { get; set; }

		public string ErrorMessage { get; private set; }

		public bool IsFinished()
		{
			return _finished;
		}

		public bool IsFailed()
		{
			return _failed;
		}

		public ITask Start()
		{
			Action();
			return this;
		}

		public void Finish(bool success, string errorMessage)
		{
			_failed = !success;
			ErrorMessage = errorMessage;
			_finished = true;
			var callbacks = _finishedCallbacks;
			_finishedCallbacks = null;
			if (callbacks != null)
				callbacks(this);
		}

		public void FinishSuccessfully()
		{
			Finish(true, null);
		}

		public void NotifyWhenFinished(Action<ITask> callback)
		{
			if (_finished)
				callback(this);
			else
				_finishedCallbacks += callback;
		}
	}

	public class BasicTask<T> : BasicTask, ITask<T>
	{
		public T Result { get; private set; }

		public void FinishSuccessfully(T result)
		{
			Result = result;
			FinishSuccessfully();
		}

		public void FinishUnsuccessfully(T result, string errorMessage)
		{
			Result = result;
			Finish(false, errorMessage);
		}
	}

	public class BratetorException : Exception
	{
		public BratetorException(string message) : base(message)
		{
		}
	}
}
