/*
 * Builds a ProgressReport with a single logger provider around a RecordingLogger, sends a mix of
 * status updates and notices, and checks which logger level each message reaches and in what
 * order.
 */
using NUnit.Framework;
using RalroRex.Common.Notifications;
using RalroRex.Notifications;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// The documentation job builds ProgressReport(new[] { new LoggerNotificationProviderInfo(Program.Logger) });
    /// what DordaTix reports through StatusUpdate and Notify must reach that logger.
    /// </summary>
    [TestFixture]
    public class NotificationTests
    {
        [Test]
        public void Progress_ReachesTheLogger_ByLevel()
        {
            var logger = new RecordingLogger();
            IReportProgress progress = new ProgressReport(new INotificationUpdateProvider[] { new LoggerNotificationProviderInfo(logger) });

            // Progress and Success updates, and a Notify call without a type, are expected at
            // Info; Issue is expected at Warn; Error and the separate member error are expected at
            // Fatal.
            progress.StatusUpdate("%", 25, NotificationType.Progress, "Loading Cubes");
            progress.StatusUpdate("%", 60, NotificationType.Success, "Model built");
            progress.Notify("3 PRO to process.");
            progress.Notify("Rule file has issues", NotificationType.Issue);
            progress.StatusUpdate("%", 100, NotificationType.Error, "UNC Generation has failed.");
            progress.Notify("Cloud model generation has failed", NotificationType.error);

            // Each list keeps the order of the calls, and only the message text is kept, not the
            // "%" unit or the number.
            Assert.That(logger.Infos, Is.EqualTo(new[] { "Loading Cubes", "Model built", "3 PRO to process." }));
            Assert.That(logger.Warnings, Is.EqualTo(new[] { "Rule file has issues" }));
            Assert.That(logger.Fatals, Is.EqualTo(new[] { "UNC Generation has failed.", "Cloud model generation has failed" }));
        }
    }
}
