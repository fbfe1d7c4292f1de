/*
 * Writes log rows to the infrastructure database through DbInfraDataContext, one LogEvent per
 * call. Each row gets a new Guid, the local time and the caller's OrganizationId. Information and
 * warning calls first compare the private threshold with their own level and return early when the
 * threshold ranks above it; error and exception calls skip that check. Each call opens and
 * disposes its own context and submits at once, so nothing is batched and the threshold is the
 * only state the calls share.
 */
using System;
using System.Data.SqlClient;

namespace QuaviRa.DataAccess
{
    public static class LogManager
    {
        /// <summary>
        /// The threshold is compared against OperationLevels values. An entry is written only when
        /// its level is at least this value, so Information filters out anything ranked below it.
        /// </summary>
        private static int _LogLevel = (int)OperationLevels.Information;

        public static void LogWriteInfo(OrganizationSetting settings, string source, string subject, string message)
        {
            // At its starting value of Information the threshold passes this check, so info
            // entries are written. Raising the threshold above Information would silence them.
            if (_LogLevel > (int)OperationLevels.Information)
                return;

            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                // settings must not be null, because its OrganizationId is read while the row is
                // built, before anything is submitted.
                db.LogEvent.InsertOnSubmit(
                    new LogEvent
                    {
                        Id = Guid.NewGuid(),
                        EventLevel = (int)OperationLevels.Information,
                        EventDate = DateTime.Now,
                        EventMessage = message,
                        EventSource = source,
                        EventSubject = subject,
                        OrganizationId = settings.OrganizationId
                    });

                db.SubmitChanges();
            }
        }

        public static void LogWarning(OrganizationSetting settings, string source, string subject, string message)
        {
            if (_LogLevel > (int)OperationLevels.Warning)
                return;

            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                db.LogEvent.InsertOnSubmit(
                    new LogEvent
                    {
                        Id = Guid.NewGuid(),
                        EventLevel = (int)OperationLevels.Warning,
                        EventDate = DateTime.Now,
                        EventMessage = message,
                        EventSource = source,
                        EventSubject = subject,
                        OrganizationId = settings.OrganizationId
                    });

                db.SubmitChanges();
            }
        }

        public static void LogException(OrganizationSetting settings, String eventSource, String eventSubject, Exception ex)
        {
            // A null exception writes nothing and raises no error.
            if (ex != null)
            {
                string msg = String.Empty;
                Exception inEx = ex;

                // The loop steps down to the innermost exception, and only that exception's
                // ToString, its message and stack trace, is stored. For a wrapper around one inner
                // exception, the wrapper's own message is dropped.
                while (inEx.InnerException != null)
                {
                    inEx = inEx.InnerException;
                }
                msg = inEx.ToString();
                
                using (DbInfraDataContext db = new DbInfraDataContext())
                {
                    db.LogEvent.InsertOnSubmit(
                        new LogEvent
                        {
                            Id = Guid.NewGuid(),
                            EventLevel = (int)OperationLevels.Error,
                            EventDate = DateTime.Now,
                            EventMessage = msg,
                            EventSource = eventSource,
                            EventSubject = eventSubject,
                            OrganizationId = settings.OrganizationId
                        });

                    db.SubmitChanges();
                }
            }
        }

        /// <summary>
        /// Unlike LogWriteInfo and LogWarning, no threshold check comes before the write, so errors
        /// are recorded whatever the threshold is.
        /// </summary>
        public static void LogError(OrganizationSetting settings, string source, string subject, string message)
        {
            using (DbInfraDataContext db = new DbInfraDataContext())
            {
                db.LogEvent.InsertOnSubmit(
                    new LogEvent
                    {
                        Id = Guid.NewGuid(),
                        EventLevel = (int)OperationLevels.Error,
                        EventDate = DateTime.Now,
                        EventMessage = message,
                        EventSource = source,
                        EventSubject = subject,
                        OrganizationId = settings.OrganizationId
                    });

                db.SubmitChanges();
            }
        }
    }
}
