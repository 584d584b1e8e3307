/*
 * Checks two core behaviours. Actions posted to the message queue while it runs a frame wait for
 * the next Update. A task that has already finished still calls a listener added later, at once,
 * and keeps its result and error.
 */
using System.Collections.Generic;
using Xunit;

namespace RalneVan.Android.Tests
{
    public class CoreTests
    {
        [Fact]
        public void QueueDefersWhatIsPostedDuringAFrameAndTasksTellLateListeners()
        {
            var ran = new List<string>();
            MessageQueue.Instance.PostAction(() => {
                ran.Add("first");
                // Posted from inside a running action, so the first Update must not run it.
                MessageQueue.Instance.PostAction(() => ran.Add("second"));
            });
            MessageQueue.Instance.Update();
            Assert.Equal(new[] { "first" }, ran);
            MessageQueue.Instance.Update();
            Assert.Equal(new[] { "first", "second" }, ran);

            var task = new BasicTask<int>();
            ITask heard = null;
            task.FinishUnsuccessfully(7, "broken");
            task.NotifyWhenFinished(t => heard = t);
            Assert.Same(task, heard);
            Assert.True(task.IsFailed());
            Assert.Equal(7, task.Result);
            Assert.Equal("broken", task.ErrorMessage);
        }
    }
}
