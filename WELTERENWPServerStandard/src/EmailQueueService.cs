/*
 * COM-visible periodic service that drains the five email queues on each activation and reports
 * one status for the run. Queues run in a fixed order, each given the shared log, the connection
 * and the Delay and BatchQty parameters. Each SendEmails keeps its own counter, so throttling
 * restarts for every queue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    [ProgId("WELTEREN.Wpserver.EmailQueueService")]
    [Guid("19EE3CA7-E8CA-4C79-88CB-07DE632F9701"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class EmailQueueService : ServicePeriodic
    {
        protected override string Prefix
        {
            get { return "EmailQ_"; }
        }

        protected override void OnActivate(int nRoutingId)
        {
            base.OnActivate(nRoutingId);

            try
            {
                base.WebSetTranStatus(StatusTypes.Start, false);

                bool anyFailed = false;
                List<EmailQueue> emailQueues = new List<EmailQueue>()
                {
                    new EmailQueueRental(),   
                    new EmailQueueError(),
                    new EmailQueueEdi(),
                    new EmailQueueCto(),
                    new EmailQueueTrackingNumber()
                };

                foreach (EmailQueue eq in emailQueues)
                {
                    eq.Log = base.Log;

                    // A false from any queue marks the run as Error, but the later queues still
                    // run.
                    if (!eq.SendEmails(base.Connection, base.Data.GetParamInt("Delay"), base.Data.GetParamInt("BatchQty")))
                    {
                        anyFailed = true;
                    }
                }

                WebSetTranStatus(anyFailed ? StatusTypes.Error : StatusTypes.Success, false);
            }
            catch (Exception e)
            {
                // An exception the queues did not handle themselves is logged, and the run is
                // marked Error.
                Log.WriteLog(e);

                WebSetTranStatus(StatusTypes.Error, false);
            }
        }
    }
}
