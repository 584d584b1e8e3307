using System;
using System.Collections.Generic;

namespace RalneVan
{
	/// <summary>
	/// Carries work from native threads to the game's main loop, and the application's lifecycle
	/// to whoever listens. The host calls Update every frame.
	/// </summary>
	public class MessageQueue
	{
		private static readonly MessageQueue _instance = new MessageQueue();

		private readonly object _lock = new object();
		private List<Action> _actions = new List<Action>();

		public static MessageQueue Instance
		{
			get { return _instance; }
		}

		public event Action EventPause;
		public event Action EventResume;
		public event Action EventDestroy;

		/// <summary>
		/// May be called from any thread; the action runs on the next Update.
		/// </summary>
		public void PostAction(Action action)
		{
			lock (_lock)
			{
				_actions.Add(action);
			}
		}

		/// <summary>
		/// Runs what was posted before it started; what is posted meanwhile waits for the next frame.
		/// </summary>
		public void Update()
		{
			List<Action> actions;
			lock (_lock)
			{
				actions = _actions;
				_actions = new List<Action>();
			}
			foreach (var action in actions)
			{
				action();
			}
		}

		public void OnApplicationPause(bool paused)
		{
			Raise(paused ? EventPause : EventResume);
		}

		public void OnDestroy()
		{
			Raise(EventDestroy);
		}

		private static void Raise(Action handler)
		{
			if (handler != null)
				handler();
		}
	}
}
