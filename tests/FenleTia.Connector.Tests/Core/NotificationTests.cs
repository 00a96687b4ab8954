using NUnit.Framework;
using RalroRex.Common.Notifications;
using RalroRex.Notifications;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// The documentation job builds ProgressReport(new[] { new LoggerNotificationProviderInfo(Program.Logger) });
    /// what 017 reports through StatusUpdate and Notify must reach that logger.
    /// </summary>
    [TestFixture]
    public class NotificationTests
    {
        [Test]
        public void Progress_ReachesTheLogger_ByLevel()
        {
            var logger = new RecordingLogger();
            IReportProgress progress = new ProgressReport(new INotificationUpdateProvider[] { new LoggerNotificationProviderInfo(logger) });

            progress.StatusUpdate("%", 25, NotificationType.Progress, "Loading Cubes");
            progress.StatusUpdate("%", 60, NotificationType.Success, "Model built");
            progress.Notify("3 PRO to process.");
            progress.Notify("Rule file has issues", NotificationType.Issue);
            progress.StatusUpdate("%", 100, NotificationType.Error, "UNC Generation has failed.");
            progress.Notify("Cloud model generation has failed", NotificationType.error);

            Assert.That(logger.Infos, Is.EqualTo(new[] { "Loading Cubes", "Model built", "3 PRO to process." }));
            Assert.That(logger.Warnings, Is.EqualTo(new[] { "Rule file has issues" }));
            Assert.That(logger.Fatals, Is.EqualTo(new[] { "UNC Generation has failed.", "Cloud model generation has failed" }));
        }

        [Test]
        public void ProgressReport_KeepsTheLastStep()
        {
            var report = new ProgressReport();
            report.StatusUpdate("%", 37, NotificationType.Progress, "Loading Definitions");
            report.Notify("still loading");

            Assert.That(report.Metric, Is.EqualTo("%"));
            Assert.That(report.Value, Is.EqualTo(37));
            Assert.That(report.StatusMessage, Is.EqualTo("still loading"));
            Assert.That(report.StatusLevel, Is.EqualTo(NotificationType.INFO));
        }

        [Test]
        public void NotificationNames_ShareOneValuePerKind()
        {
            Assert.That(NotificationType.Info, Is.EqualTo(NotificationType.INFO));
            Assert.That(NotificationType.info, Is.EqualTo(NotificationType.Information));
            Assert.That(NotificationType.WARNING, Is.EqualTo(NotificationType.WARN));
            Assert.That(NotificationType.Issue, Is.EqualTo(NotificationType.WARN));
            Assert.That(NotificationType.ERROR, Is.EqualTo(NotificationType.FATAL));
            Assert.That(NotificationType.error, Is.EqualTo(NotificationType.Error));
            Assert.That(NotificationType.Progress, Is.EqualTo(NotificationType.PROGRESS));
            Assert.That((int)NotificationType.FINISHWITHWARNING, Is.EqualTo(6));
        }
    }
}
