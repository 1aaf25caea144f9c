namespace WELTEREN.WPServer.Standard
{
    public static class UGlobals
    {
        /// <summary>
        /// EmailQueue.EmailQueueTypeId of each queue that EmailQueueService sends (EmailQueueType
        /// rows in db/wpserver.sql); nothing in the callers fixes the numbers.
        /// </summary>
        public enum WpServerEmailQueueTypes
        {
            Rental = 1,
            Error = 2,
            Edi = 3,
            Cto = 4,
            TrackingNumber = 5
        }
    }
}
