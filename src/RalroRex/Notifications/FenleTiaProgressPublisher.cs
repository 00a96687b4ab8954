namespace RalroRex.Notifications
{
    public sealed class FenleTiaProgressPublisher : NotificationReportHub
    {
        private static object syncRoot = new object();
        /// <summary>
        /// Volatile so a thread skipping the lock never sees a partly built instance.
        /// </summary>
        private static volatile FenleTiaProgressPublisher instance;

        private FenleTiaProgressPublisher()
        {
        }

        public static FenleTiaProgressPublisher Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again inside the lock so two threads passing the outer check
                        // create only one.
                        if (instance == null) instance = new FenleTiaProgressPublisher();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// This method used only for test and can be used in a cleanup function
        /// after each round of test to re-initialize the instance
        /// </summary>
        public static void Reset()
        {
            instance = null;
        }
    }
}
