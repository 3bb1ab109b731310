/*
 * Defines three exceptions that carry cine mode usage details into logged error reports. Each
 * derives from MobileException and overrides GetAdditionalInfo to add its own fields, as strings,
 * to the dictionary the base class builds. CineMode.RecordUsageAsync wraps every failure in
 * CineModeRecordUsageException. ProcessFailedUsage then reads its ShouldRetry flag to decide
 * whether a saved usage file is kept for another pass or discarded. DiscardUsageFile throws a
 * CineModeRewardsDiscardedException only so that it gets logged.
 */
using Lanrovo.Framework.Enums;
using System;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms
{
    public class CineModeRecordUsageException : MobileException
    {
        public DateTime CineModeStarted { get; private set; }
        public int CineModeMinutes { get; private set; }

        /// <summary>
        /// RecordUsageAsync sets this to true only in its RestServiceException catch;
        /// RestResourceConflict and any other exception give false. Even when it is true,
        /// ProcessFailedUsage discards the usage file once it was saved more than 24 hours ago.
        /// </summary>
        public bool ShouldRetry { get; private set; }

        /// <summary>
        /// This overload leaves the start time, minutes and ShouldRetry at their defaults, so
        /// GetAdditionalInfo reports the default DateTime, 0 and False.
        /// </summary>
        public CineModeRecordUsageException(Exception innerException)
            : base("CineMode usage exception.", innerException)
        {
        }

        public CineModeRecordUsageException(DateTime started, int minutes, bool shouldRetry, Exception innerException)
            : base("CineMode usage exception.", innerException)
        {
            CineModeStarted = started;
            CineModeMinutes = minutes;
            ShouldRetry = shouldRetry;
        }

        /// <summary>
        /// Appends the three values after the base entries; DateTime.ToString follows the current
        /// culture, so the logged start format depends on device settings.
        /// </summary>
        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            var info = base.GetAdditionalInfo(additionalInfo);
            AddKeyValuePair(info, nameof(CineModeStarted), CineModeStarted.ToString());
            AddKeyValuePair(info, nameof(CineModeMinutes), CineModeMinutes.ToString());
            AddKeyValuePair(info, nameof(ShouldRetry), ShouldRetry.ToString());
            return info;
        }
    }

    public class CineModeUsageDiscardedException : MobileException
    {
        public DateTime CineModeStarted { get; private set; }
        public int CineModeMinutes { get; private set; }
        public DateTime Discarded { get; private set; }

        public CineModeUsageDiscardedException(DateTime started, int minutes, DateTime discarded, Exception innerException = null)
            : base("CineMode Usage Discarded.", innerException)
        {
            CineModeStarted = started;
            CineModeMinutes = minutes;
            Discarded = discarded;
        }

        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            var info = base.GetAdditionalInfo(additionalInfo);
            AddKeyValuePair(info, nameof(CineModeStarted), CineModeStarted.ToString());
            AddKeyValuePair(info, nameof(CineModeMinutes), CineModeMinutes.ToString());
            AddKeyValuePair(info, nameof(Discarded), Discarded.ToString());
            return info;
        }
    } 
    
    public class CineModeRewardsDiscardedException : MobileException
    {
        public DateTime CineModeStarted { get; private set; }
        public int CineModeMinutes { get; private set; }
        public DateTime Discarded { get; private set; }

        /// <summary>
        /// DiscardUsageFile uses this whenever it is given no usage record, so CineModeStarted and
        /// CineModeMinutes stay at their defaults in the report.
        /// </summary>
        public CineModeRewardsDiscardedException(DateTime discarded, Exception innerException = null)
            : base("Potential CineMode Rewards Discarded.", innerException)
        {
            Discarded = discarded;
        }

        /// <summary>
        /// Chosen by DiscardUsageFile when a parsed usage record is passed, so the lost session's
        /// start and minutes reach the log.
        /// </summary>
        public CineModeRewardsDiscardedException(DateTime started, int minutes, DateTime discarded, Exception innerException = null)
            : base("Potential CineMode Rewards Discarded.", innerException)
        {
            CineModeStarted = started;
            CineModeMinutes = minutes;
            Discarded = discarded;
        }

        public override Dictionary<string, string> GetAdditionalInfo(Dictionary<string, string> additionalInfo = null)
        {
            var info = base.GetAdditionalInfo(additionalInfo);
            AddKeyValuePair(info, nameof(CineModeStarted), CineModeStarted.ToString());
            AddKeyValuePair(info, nameof(CineModeMinutes), CineModeMinutes.ToString());
            AddKeyValuePair(info, nameof(Discarded), Discarded.ToString());
            return info;
        }
    }
}
